#pragma warning disable 1591

    namespace DemoApp
    {
        public partial class App : global::Windows.UI.Xaml.Markup.IXamlMetadataProvider
        {
            private global::DemoApp.DemoApp_XamlTypeInfo.XamlTypeInfoProvider _provider;

            public global::Windows.UI.Xaml.Markup.IXamlType GetXamlType(global::System.Type type)
            {
                if(_provider == null)
                {
                    _provider = new global::DemoApp.DemoApp_XamlTypeInfo.XamlTypeInfoProvider();
                }
                return _provider.GetXamlTypeByType(type);
            }

            public global::Windows.UI.Xaml.Markup.IXamlType GetXamlType(string fullName)
            {
                if(_provider == null)
                {
                    _provider = new global::DemoApp.DemoApp_XamlTypeInfo.XamlTypeInfoProvider();
                }
                return _provider.GetXamlTypeByName(fullName);
            }
        }
    }

    namespace DemoApp.DemoApp_XamlTypeInfo
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", "4.0.0.0")]
        internal class XamlTypeInfoProvider
        {
            public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
            {
                global::System.String typeName;

                global::Windows.UI.Xaml.Markup.IXamlType xamlType = null;
                if (_xamlTypeToStandardName.TryGetValue(type, out typeName))
                {
                    xamlType  = GetXamlTypeByName(typeName);
                }
                else
                {
                    xamlType = GetXamlTypeByName(type.FullName);
                }

                return xamlType;
            }
    
            public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
            {
                if (string.IsNullOrEmpty(typeName))
                {
                    return null;
                }
                global::Windows.UI.Xaml.Markup.IXamlType xamlType;
                if (_xamlTypes.TryGetValue(typeName, out xamlType))
                {
                    return xamlType;
                }
                xamlType = CreateXamlType(typeName);
                if(xamlType != null)
                {
                    _xamlTypes.Add(typeName, xamlType);
                }



                return xamlType;
            }
    
            public global::Windows.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
            {
                if (string.IsNullOrEmpty(longMemberName))
                {
                    return null;
                }

                global::Windows.UI.Xaml.Markup.IXamlMember xamlMember;
                if (_xamlMembers.TryGetValue(longMemberName, out xamlMember))
                {
                    return xamlMember;
                }
                xamlMember = CreateXamlMember(longMemberName);

                if (xamlMember != null)
                {
                    _xamlMembers.Add(longMemberName, xamlMember);
                }
                return xamlMember;
            }
    
    
            private void AddToMapOfTypeToStandardName(global::System.Type t, global::System.String str)
            {
                if (!_xamlTypeToStandardName.ContainsKey(t))
                {
                    _xamlTypeToStandardName.Add(t, str);
                }
            }
    
            private object Activate_1_StorageItemDataTemplateSelector()
            { 
                return new global::DemoApp.Selectors.StorageItemDataTemplateSelector()
                    ;
            }
            private object Activate_2_MainPage()
            { 
                return new global::DemoApp.MainPage()
                    ;
            }

            private global::Windows.UI.Xaml.Markup.IXamlType CreateXamlType(string typeName)
            {
                global::DemoApp.DemoApp_XamlTypeInfo.XamlSystemBaseType xamlType = null;

                switch (typeName)
                {
                
                    case "Windows.UI.Xaml.Controls.Page":
                        xamlType = new global::DemoApp.DemoApp_XamlTypeInfo.XamlSystemBaseType( "Windows.UI.Xaml.Controls.Page", typeof(global::Windows.UI.Xaml.Controls.Page) );
                        break;
                
                    case "Windows.UI.Xaml.Controls.UserControl":
                        xamlType = new global::DemoApp.DemoApp_XamlTypeInfo.XamlSystemBaseType( "Windows.UI.Xaml.Controls.UserControl", typeof(global::Windows.UI.Xaml.Controls.UserControl) );
                        break;
                
                    case "Windows.UI.Xaml.Controls.DataTemplateSelector":
                        xamlType = new global::DemoApp.DemoApp_XamlTypeInfo.XamlSystemBaseType( "Windows.UI.Xaml.Controls.DataTemplateSelector", typeof(global::Windows.UI.Xaml.Controls.DataTemplateSelector) );
                        break;
                
                    case "Windows.UI.Xaml.DataTemplate":
                        xamlType = new global::DemoApp.DemoApp_XamlTypeInfo.XamlSystemBaseType( "Windows.UI.Xaml.DataTemplate", typeof(global::Windows.UI.Xaml.DataTemplate) );
                        break;
                
                    case "DemoApp.FileOpenPickerPage":
                        {
                        global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType userType = new global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType(this, "DemoApp.FileOpenPickerPage", typeof(global::DemoApp.FileOpenPickerPage), GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                        xamlType = userType;
                        }
                        break;
                
                    case "DemoApp.Selectors.StorageItemDataTemplateSelector":
                        {
                        global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType userType = new global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType(this, "DemoApp.Selectors.StorageItemDataTemplateSelector", typeof(global::DemoApp.Selectors.StorageItemDataTemplateSelector), GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                        userType.Activator = Activate_1_StorageItemDataTemplateSelector;
                        userType.AddMemberName("FileTemplate");
                        userType.AddMemberName("FolderTemplate");
                        xamlType = userType;
                        }
                        break;
                
                    case "DemoApp.MainPage":
                        {
                        global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType userType = new global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType(this, "DemoApp.MainPage", typeof(global::DemoApp.MainPage), GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                        userType.Activator = Activate_2_MainPage;
                        xamlType = userType;
                        }
                        break;
                }
                return xamlType;
            }



            private object get_0_StorageItemDataTemplateSelector_FileTemplate(object instance)
            {
                global::DemoApp.Selectors.StorageItemDataTemplateSelector that = (global::DemoApp.Selectors.StorageItemDataTemplateSelector)instance;

                return that.FileTemplate;
            }

            private void set_0_StorageItemDataTemplateSelector_FileTemplate(object instance, object Value)
            {
                global::DemoApp.Selectors.StorageItemDataTemplateSelector that = (global::DemoApp.Selectors.StorageItemDataTemplateSelector)instance;

                that.FileTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
            }

            private object get_1_StorageItemDataTemplateSelector_FolderTemplate(object instance)
            {
                global::DemoApp.Selectors.StorageItemDataTemplateSelector that = (global::DemoApp.Selectors.StorageItemDataTemplateSelector)instance;

                return that.FolderTemplate;
            }

            private void set_1_StorageItemDataTemplateSelector_FolderTemplate(object instance, object Value)
            {
                global::DemoApp.Selectors.StorageItemDataTemplateSelector that = (global::DemoApp.Selectors.StorageItemDataTemplateSelector)instance;

                that.FolderTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
            }
    
            private global::Windows.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
            {
                global::DemoApp.DemoApp_XamlTypeInfo.XamlMember xamlMember = null;
                global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType userType;
                switch (longMemberName)
                {
                
                    case "DemoApp.Selectors.StorageItemDataTemplateSelector.FileTemplate":
                        userType = (global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType)GetXamlTypeByName("DemoApp.Selectors.StorageItemDataTemplateSelector");
                        xamlMember = new global::DemoApp.DemoApp_XamlTypeInfo.XamlMember(this, "FileTemplate", "Windows.UI.Xaml.DataTemplate");
                        xamlMember.Getter = get_0_StorageItemDataTemplateSelector_FileTemplate;
                        xamlMember.Setter = set_0_StorageItemDataTemplateSelector_FileTemplate;
                        break;
                    case "DemoApp.Selectors.StorageItemDataTemplateSelector.FolderTemplate":
                        userType = (global::DemoApp.DemoApp_XamlTypeInfo.XamlUserType)GetXamlTypeByName("DemoApp.Selectors.StorageItemDataTemplateSelector");
                        xamlMember = new global::DemoApp.DemoApp_XamlTypeInfo.XamlMember(this, "FolderTemplate", "Windows.UI.Xaml.DataTemplate");
                        xamlMember.Getter = get_1_StorageItemDataTemplateSelector_FolderTemplate;
                        xamlMember.Setter = set_1_StorageItemDataTemplateSelector_FolderTemplate;
                        break;
                }
                return xamlMember;
            }

            private global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType> _xamlTypes = new global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType>();
            private global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlMember> _xamlMembers = new global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlMember>();
            private global::System.Collections.Generic.Dictionary<global::System.Type, string> _xamlTypeToStandardName = new global::System.Collections.Generic.Dictionary<global::System.Type, string>();
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", "4.0.0.0")]
        internal class XamlSystemBaseType : global::Windows.UI.Xaml.Markup.IXamlType
        {
            string _fullName;
            global::System.Type _underlyingType;

            public XamlSystemBaseType(string fullName, global::System.Type underlyingType) 
            {
                _fullName = fullName;
                _underlyingType = underlyingType;
            }
        
            public string FullName { get { return _fullName; } } 
 
            public global::System.Type UnderlyingType { get { return _underlyingType;} } 

            public virtual global::Windows.UI.Xaml.Markup.IXamlType BaseType { get{ throw new global::System.NotImplementedException(); } } 
            public virtual global::Windows.UI.Xaml.Markup.IXamlMember ContentProperty { get{ throw new global::System.NotImplementedException(); } } 
            public virtual global::Windows.UI.Xaml.Markup.IXamlMember GetMember(string name) { throw new global::System.NotImplementedException(); } 
            public virtual bool IsArray { get{ throw new global::System.NotImplementedException(); } } 
            public virtual bool IsCollection { get{ throw new global::System.NotImplementedException(); } } 
            public virtual bool IsConstructible { get{ throw new global::System.NotImplementedException(); } } 
            public virtual bool IsDictionary { get{ throw new global::System.NotImplementedException(); } } 
            public virtual bool IsMarkupExtension { get{ throw new global::System.NotImplementedException(); } } 
            public virtual bool IsBindable { get{ throw new global::System.NotImplementedException(); } } 
            public virtual global::Windows.UI.Xaml.Markup.IXamlType ItemType { get{ throw new global::System.NotImplementedException(); } } 
            public virtual global::Windows.UI.Xaml.Markup.IXamlType KeyType { get{ throw new global::System.NotImplementedException(); } } 
            public virtual object ActivateInstance() { throw new global::System.NotImplementedException(); } 
            public virtual void AddToMap(object instance, object key, object item) { throw new global::System.NotImplementedException(); } 
            public virtual void AddToVector(object instance, object item) { throw new global::System.NotImplementedException(); } 
            public virtual void RunInitializer() { throw new global::System.NotImplementedException(); } 
            public virtual object CreateFromString(string input) { throw new global::System.NotImplementedException(); } 
        }
    
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", "4.0.0.0")]
        internal class XamlUserType : global::DemoApp.DemoApp_XamlTypeInfo.XamlSystemBaseType
        {
            global::DemoApp.DemoApp_XamlTypeInfo.XamlTypeInfoProvider _provider;
            global::Windows.UI.Xaml.Markup.IXamlType _baseType;
            global::System.Collections.Generic.Dictionary<string, string> _memberNames;

            public XamlUserType(global::DemoApp.DemoApp_XamlTypeInfo.XamlTypeInfoProvider provider, string fullName, global::System.Type fullType, global::Windows.UI.Xaml.Markup.IXamlType baseType)
                :base(fullName, fullType)
            {
                _provider = provider;
                _baseType = baseType;
            }

            override public global::Windows.UI.Xaml.Markup.IXamlType BaseType { get { return _baseType; } }

            override public global::Windows.UI.Xaml.Markup.IXamlMember GetMember(string name)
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

            public global::DemoApp.DemoApp_XamlTypeInfo.Activator Activator { get; set; }

            public void AddMemberName(string shortName)
            {
                if(_memberNames == null)
                {
                    _memberNames =  new global::System.Collections.Generic.Dictionary<string,string>();
                }
                _memberNames.Add(shortName, FullName + "." + shortName);
            }
        }

        internal delegate object Activator();
        internal delegate object Getter(object instance);
        internal delegate void Setter(object instance, object value);

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", "4.0.0.0")]
        internal class XamlMember : global::Windows.UI.Xaml.Markup.IXamlMember
        {
            global::DemoApp.DemoApp_XamlTypeInfo.XamlTypeInfoProvider _provider;
            string _name;
            string _typeName;

            public XamlMember(global::DemoApp.DemoApp_XamlTypeInfo.XamlTypeInfoProvider provider, string name, string typeName)
            {
                _name = name;
                _typeName = typeName;
                _provider = provider;
            }

            public string Name { get { return _name; } }

            public global::DemoApp.DemoApp_XamlTypeInfo.Getter Getter { get; set; }
            public object GetValue(object instance)
            {
                if (Getter != null)
                    return Getter(instance);
                else
                    throw new global::System.InvalidOperationException("GetValue");
            }

            public global::DemoApp.DemoApp_XamlTypeInfo.Setter Setter { get; set; }
            public void SetValue(object instance, object value)
            {
                if (Setter != null)
                    Setter(instance, value);
                else
                    throw new global::System.InvalidOperationException("SetValue");
            }
        }
    }

#pragma warning restore 1591
