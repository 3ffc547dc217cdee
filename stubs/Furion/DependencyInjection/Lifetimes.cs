// Stand-in for Furion (not served here): the markers by which the start call registers a class for
// its interfaces.
namespace Furion.DependencyInjection;

/// <summary>
/// A class registered as scoped for each of its interfaces.
/// </summary>
public interface IScoped;

/// <summary>
/// A class registered as a singleton for each of its interfaces.
/// </summary>
public interface ISingleton;
