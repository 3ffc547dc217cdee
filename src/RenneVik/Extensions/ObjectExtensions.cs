/*
 * Provides value checks, enum description lookup and a reflection-based deep copy. The copy
 * shallow-clones each object, then replaces its non-simple fields and array elements with copies.
 * A reference-keyed map of originals to copies keeps shared and cyclic references in the same
 * shape.
 */
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace RenneVik.Extensions;

/// <summary>
/// 通用扩展方法
/// </summary>
public static class ObjectExtensions
{
    private static readonly MethodInfo _memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic)!;

    /// <summary>
    /// 字符串是否有值（非null且非空字符串，空白字符也算有值）
    /// </summary>
    public static bool HasVal(this string value) => !string.IsNullOrEmpty(value);

    /// <summary>
    /// 集合是否有值（非null且至少一个元素）
    /// </summary>
    public static bool HasVal(this IEnumerable values) => values switch
    {
        null => false,
        ICollection collection => collection.Count > 0,
        _ => values.GetEnumerator().MoveNext()
    };

    /// <summary>
    /// 对象是否有值（非null）
    /// </summary>
    public static bool HasVal(this object value) => value is not null;

    /// <summary>
    /// 获取枚举值的Description特性文本，无特性时为枚举名称
    /// </summary>
    public static string GetDescription(this Enum value)
    {
        // An undefined or combined value has no field of that name, so the name text is returned;
        // for example, (PushPlatform)5 gives "5".
        FieldInfo field = value.GetType().GetField(value.ToString());
        return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
    }

    /// <summary>
    /// 是否为简单类型（基元、枚举、字符串、decimal、日期时间、时间间隔、Guid及其可空类型）
    /// </summary>
    public static bool IsSimpleType(this Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
            || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
    }

    /// <summary>
    /// 深拷贝：逐字段复制整个对象图，值保持原有类型（如CustomData中的匿名对象、嵌套字典）
    /// </summary>
    public static T DeepCopy<T>(this T source) => (T)Copy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));

    private static object Copy(object source, Dictionary<object, object> copies)
    {
        if (source is null || source.GetType().IsSimpleType())
        {
            return source;
        }
        // A reference seen before, through sharing or a cycle, maps to its one copy and ends the
        // walk there.
        if (copies.TryGetValue(source, out object done))
        {
            return done;
        }

        object copy = _memberwiseClone.Invoke(source, null)!;
        // Recorded before the fields are walked, so a field pointing back at source finds this
        // copy.
        copies[source] = copy;
        if (copy is Array array)
        {
            // Multi-dimensional arrays are not walked; their clone shares the original elements.
            if (array.Rank == 1 && !array.GetType().GetElementType()!.IsSimpleType())
            {
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Copy(array.GetValue(i), copies), i);
                }
            }
            return copy;
        }
        // Using DeclaredOnly on each base type reaches each inherited private field exactly once.
        for (Type type = source.GetType(); type is not null; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // A field typed object that holds a boxed int still goes through Copy, which
                // returns the value as is.
                if (!field.FieldType.IsSimpleType())
                {
                    field.SetValue(copy, Copy(field.GetValue(source), copies));
                }
            }
        }
        return copy;
    }
}
