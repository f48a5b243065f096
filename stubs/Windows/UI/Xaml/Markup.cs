// Stand-in for the Windows Runtime: the XAML type information an app's generated code provides.
using System;

namespace Windows.UI.Xaml.Markup
{
    public interface IXamlType
    {
        string FullName { get; }
        Type UnderlyingType { get; }
        object ActivateInstance();
    }

    public interface IXamlMember
    {
        string Name { get; }
        object GetValue(object instance);
        void SetValue(object instance, object value);
    }

    public interface IXamlMetadataProvider
    {
        IXamlType GetXamlType(Type type);
        IXamlType GetXamlType(string fullName);
    }
}
