namespace RenneVik;

/// <summary>
/// 实体模型标记接口
/// </summary>
public interface IEntity;

/// <summary>
/// 请求模型标记接口
/// </summary>
public interface IRequest;

/// <summary>
/// 响应模型标记接口
/// </summary>
public interface IResponse;
