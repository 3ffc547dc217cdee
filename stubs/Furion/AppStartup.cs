// Stand-in for Furion (not served here): the base class by which the start call finds a project's
// start-up classes.
namespace Furion;

/// <summary>
/// A project's start-up class; the start call calls its public ConfigureServices(IServiceCollection).
/// </summary>
public abstract class AppStartup;
