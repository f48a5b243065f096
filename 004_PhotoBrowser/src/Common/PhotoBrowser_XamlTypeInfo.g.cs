#pragma warning disable 1591

namespace PhotoBrowser.Common
{
    partial class LayoutAwarePage : global::Windows.UI.Xaml.Controls.Page
    {
    }
}

namespace PhotoBrowser
{
    partial class CategoryBrowserPage : global::PhotoBrowser.Common.LayoutAwarePage
    {
    }
}

namespace PhotoBrowser
{
    partial class ExtendedSplash : global::Windows.UI.Xaml.Controls.Page
    {
    }
}

namespace PhotoBrowser
{
    partial class MainPage : global::PhotoBrowser.Common.LayoutAwarePage
    {
    }
}

namespace PhotoBrowser
{
    partial class SearchResultsPage : global::PhotoBrowser.Common.LayoutAwarePage
    {
    }
}

namespace PhotoBrowser
{
    partial class ShareTargetPage : global::Windows.UI.Xaml.Controls.Page
    {
    }
}

namespace PhotoBrowser.PhotoBrowser_XamlTypeInfo
{
    using global::System;
    using global::System.Reflection;
    using global::System.CodeDom.Compiler;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::Windows.UI.Xaml.Markup;

    [GeneratedCodeAttribute( "Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    [DebuggerNonUserCode]
    internal class XamlTypeInfoProvider
    {
        Dictionary< string, IXamlType > _xamlTypes = new Dictionary< string, IXamlType >();
        Dictionary< string, IXamlMember > _xamlMembers = new Dictionary< string, IXamlMember >();
        Dictionary< Type, string > _xamlTypeToStandardName = new Dictionary< Type, string >();

        public IXamlType GetXamlTypeByType(Type type)
        {
            string standardName;
            IXamlType result = null;
            if(_xamlTypeToStandardName.TryGetValue(type, out standardName))
            {
                result = GetXamlTypeByName(standardName);
            }
            else
            {
                result = GetXamlTypeByName(type.FullName);
            }
            return result;
        }

        public IXamlType GetXamlTypeByName(string typeName)
        {
            if(string.IsNullOrEmpty(typeName))
            return null;

            IXamlType result;
            if(_xamlTypes.TryGetValue(typeName, out result))
            return result;

            result = CreateXamlType(typeName);
            if(result != null)
                _xamlTypes.Add(typeName, result);
            return result;
        }

        public IXamlMember GetMemberByLongName(string longMemberName)
        {
            if(string.IsNullOrEmpty(longMemberName))
            return null;

            IXamlMember result;
            if(_xamlMembers.TryGetValue(longMemberName, out result))
            return result;

            result = CreateXamlMember(longMemberName);
            if(result != null)
                _xamlMembers.Add(longMemberName, result);
            return result;
        }

        // Method proxies for all public or internal Type members
        #pragma warning disable 414
        private object Activate_0_LayoutAwarePage() { return new global::PhotoBrowser.Common.LayoutAwarePage(); }
        private object Activate_1_CategoryBrowserPage() { return new global::PhotoBrowser.CategoryBrowserPage(); }
        private object Activate_3_MainPage() { return new global::PhotoBrowser.MainPage(); }
        private object Activate_4_SearchResultsPage() { return new global::PhotoBrowser.SearchResultsPage(); }
        #pragma warning restore 414

        private IXamlType CreateXamlType(string typeName)
        {
            XamlSystemBaseType xamlType = null;

            switch (typeName)
            {
                case "Windows.UI.Xaml.Controls.Page":
                    xamlType = new XamlSystemBaseType(typeName, typeof(global::Windows.UI.Xaml.Controls.Page))
                    {
                    };
                break;

                case "Windows.UI.Xaml.Controls.UserControl":
                    xamlType = new XamlSystemBaseType(typeName, typeof(global::Windows.UI.Xaml.Controls.UserControl))
                    {
                    };
                break;

                case "PhotoBrowser.Common.LayoutAwarePage":
                    xamlType = new XamlUserType(this, typeName, typeof(global::PhotoBrowser.Common.LayoutAwarePage), GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"))
                    {
                        Activator = Activate_0_LayoutAwarePage,
                };
                break;

                case "PhotoBrowser.CategoryBrowserPage":
                    xamlType = new XamlUserType(this, typeName, typeof(global::PhotoBrowser.CategoryBrowserPage), GetXamlTypeByName("PhotoBrowser.Common.LayoutAwarePage"))
                    {
                        Activator = Activate_1_CategoryBrowserPage,
                };
                break;

                case "PhotoBrowser.ExtendedSplash":
                    xamlType = new XamlUserType(this, typeName, typeof(global::PhotoBrowser.ExtendedSplash), GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"))
                    {
                    };
                break;

                case "PhotoBrowser.MainPage":
                    xamlType = new XamlUserType(this, typeName, typeof(global::PhotoBrowser.MainPage), GetXamlTypeByName("PhotoBrowser.Common.LayoutAwarePage"))
                    {
                        Activator = Activate_3_MainPage,
                };
                break;

                case "PhotoBrowser.SearchResultsPage":
                    xamlType = new XamlUserType(this, typeName, typeof(global::PhotoBrowser.SearchResultsPage), GetXamlTypeByName("PhotoBrowser.Common.LayoutAwarePage"))
                    {
                        Activator = Activate_4_SearchResultsPage,
                };
                break;

                case "PhotoBrowser.ShareTargetPage":
                    xamlType = new XamlUserType(this, typeName, typeof(global::PhotoBrowser.ShareTargetPage), GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"))
                    {
                    };
                break;

            }
            return xamlType;
        }

        IXamlMember CreateXamlMember(string longMemberName)
        {
            XamlMember xamlMember = null;

            return xamlMember;
        }

        void AddToMapOfTypeToStandardName(Type t, string str)
        {
            if(!_xamlTypeToStandardName.ContainsKey(t))
            _xamlTypeToStandardName.Add(t, str);
        }
    }

    [GeneratedCodeAttribute( "Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    [DebuggerNonUserCode]
    internal class XamlSystemBaseType : IXamlType
    {
        string _fullName;
        Type _underlyingType;

        public XamlSystemBaseType(string fullName, Type underlyingType)
        {
            _fullName = fullName;
            _underlyingType = underlyingType;
        }

        public string FullName { get { return _fullName; } }

        public Type UnderlyingType{ get{ return _underlyingType;} }

        virtual public IXamlType BaseType{ get { throw new System.NotImplementedException(); } }

        virtual public IXamlMember ContentProperty{ get { throw new System.NotImplementedException(); } }

        virtual public IXamlMember GetMember(string name) { throw new System.NotImplementedException(); }

        virtual public bool IsArray { get { throw new System.NotImplementedException(); } }

        virtual public bool IsCollection { get { throw new System.NotImplementedException(); } }

        virtual public bool IsConstructible { get { throw new System.NotImplementedException(); } }

        virtual public bool IsDictionary { get { throw new System.NotImplementedException(); } }

        virtual public bool IsMarkupExtension { get { throw new System.NotImplementedException(); } }

        virtual public bool IsBindable { get { throw new System.NotImplementedException(); } }

        virtual public IXamlType ItemType { get { throw new System.NotImplementedException(); } }

        virtual public IXamlType KeyType { get { throw new System.NotImplementedException(); } }

        virtual public object ActivateInstance() { throw new System.NotImplementedException(); }

        virtual public void AddToMap(object instance, object key, object item) { throw new System.NotImplementedException(); }

        virtual public void AddToVector(object instance, object item) { throw new System.NotImplementedException(); }

        virtual public void RunInitializer() { throw new System.NotImplementedException(); }

        virtual public object CreateFromString(string input) { throw new System.NotImplementedException(); }
    }

    [GeneratedCodeAttribute( "Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    [DebuggerNonUserCode]
    internal class XamlUserType : XamlSystemBaseType
    {
        XamlTypeInfoProvider _provider;
        IXamlType _baseType;
        bool _isArray;
        bool _isMarkupExtension;
        bool _isBindable;
        string _contentPropertyName;
        string _itemTypeName;
        string _keyTypeName;
        Dictionary<string, string> _memberNames;
        Dictionary<string, object> _enumValues;

        public XamlUserType(XamlTypeInfoProvider provider, string fullName, Type fullType, IXamlType baseType) 
            : base(fullName, fullType)
        {
            _provider = provider;
            _baseType = baseType;
        }

        override public IXamlType BaseType{ get{ return _baseType;} }

        override public bool IsArray{ get{ return _isArray;} }

        override public bool IsCollection{ get{ return CollectionAdd != null;} }

        override public bool IsConstructible{ get{ return Activator!= null;} }

        override public bool IsDictionary{ get{ return DictionaryAdd != null;} }

        override public bool IsMarkupExtension{ get{ return _isMarkupExtension;} }

        override public bool IsBindable{ get{ return _isBindable;} }

        override public IXamlMember ContentProperty { get { return _provider.GetMemberByLongName(_contentPropertyName); } }

        override public IXamlType ItemType { get { return _provider.GetXamlTypeByName(_itemTypeName); } }

        override public IXamlType KeyType { get { return _provider.GetXamlTypeByName(_keyTypeName); } }

        override public IXamlMember GetMember(string name)
        {
            if (_memberNames == null)
                return null;
            string longMemberName;
            if (_memberNames.TryGetValue(name, out longMemberName))
                return _provider.GetMemberByLongName(longMemberName);
            return null;
        }

        override public object ActivateInstance()
        {
            return Activator();
        }

        override public void AddToMap(object instance, object key, object item)
        {
            DictionaryAdd(instance, key, item);
        }

        override public void AddToVector(object instance, object item)
        {
            CollectionAdd(instance, item);
        }

        override public void RunInitializer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(UnderlyingType.TypeHandle);
        }

        override public object CreateFromString(string input)
        {
            if (_enumValues != null)
            {
                int value = 0;

                var valueStrings = input.Split(',');
                foreach (string valueString in valueStrings)
                {
                    int individualValue = 0;
                    object specificValue;
                    var trimmedValueString = valueString.Trim();
                    try
                    {
                        if (_enumValues.TryGetValue(trimmedValueString, out specificValue))
                        {
                            individualValue = Convert.ToInt32(specificValue);
                        }
                        else
                        {
                            try
                            {
                                individualValue = Convert.ToInt32(trimmedValueString);
                            }
                            catch (FormatException)
                            {
                                foreach (string key in _enumValues.Keys)
                                {
                                    if (String.Compare(trimmedValueString, key, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        if (_enumValues.TryGetValue(key.Trim(), out specificValue))
                                        {
                                            individualValue = Convert.ToInt32(specificValue);
                                            
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        value |= individualValue;
                    }
                    catch (FormatException)
                    {			
                        throw new ArgumentException(input, FullName);
                    }
                }
                return value;
            }
            throw new ArgumentException(input, FullName);
        }

        public Activator Activator { get; set;}
        public AddToCollection CollectionAdd { get; set;}
        public AddToDictionary DictionaryAdd { get; set;}

        // Properties
        public void SetContentPropertyName(string contentPropertyName) { _contentPropertyName = contentPropertyName; }
        public void SetIsArray() { _isArray = true; }
        public void SetIsMarkupExtension() { _isMarkupExtension = true; }
        public void SetIsBindable() { _isBindable = true; }
        public void SetItemTypeName(string itemTypeName) { _itemTypeName = itemTypeName; }
        public void SetKeyTypeName(string keyTypeName) { _keyTypeName = keyTypeName; }
        // Members
        public void AddMemberName(string shortName)
        {
            if (_memberNames == null)
                _memberNames = new Dictionary<string,string>();
            _memberNames.Add(shortName, FullName + "." + shortName);
        }
        // Enum Values
        public void AddEnumValue(string name, object value)
        {
            if (_enumValues == null)
                _enumValues = new Dictionary<string,object>();
            _enumValues.Add(name, value);
        }
    }

    [GeneratedCodeAttribute( "Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    [DebuggerNonUserCode]
    internal class XamlMember : IXamlMember
    {
        XamlTypeInfoProvider _provider;
        string _name;
        string _typeName;

        public XamlMember(XamlTypeInfoProvider provider, string name, string typeName)
        {
            _name = name;
            _typeName = typeName;
            _provider = provider;
        }

        public string Name { get { return _name; } }

        public Getter Getter { get; set; }
        public object GetValue(object instance)
        {
            if (Getter != null)
                return Getter(instance);
            else
                throw new InvalidOperationException("GetValue");
        }

        public Setter Setter { get; set; }
        public void SetValue(object instance, object value)
        {
            if (Setter != null)
                Setter(instance, value);
            else
                throw new InvalidOperationException("SetValue");
        }
    }

    delegate object Activator();
    delegate void AddToCollection(object instance, object item);
    delegate void AddToDictionary(object instance, object key, object item);
    delegate object Getter(object instance);
    delegate void Setter(object instance, object value);
}

#pragma warning restore 1591
