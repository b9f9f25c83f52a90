namespace WelneRel.Forms.Views {
	using System;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	public partial class EquipmentView : Xamarin.Forms.Grid {
		
		private void __InitComponentRuntime() {
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(EquipmentView));
			_slotLockedMessage = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::WelneRel.Forms.Xaml.Button>(this, "_slotLockedMessage");
			_unlocksAtText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "_unlocksAtText");
		}

		private sealed class StatCellTemplate {

			internal object[] parentValues;

			internal EquipmentView root;

			internal object LoadDataTemplate()
			{
				global::WelneRel.Forms.Xaml.ElementExtension _Id_ElementExtension = new global::WelneRel.Forms.Xaml.ElementExtension();
				global::WelneRel.Forms.Xaml.ScaleExtension _i0=new global::WelneRel.Forms.Xaml.ScaleExtension();
				global::WelneRel.Forms.Xaml.ScaleExtension _i1=new global::WelneRel.Forms.Xaml.ScaleExtension();
				global::WelneRel.Forms.Xaml.ScaleThicknessExtension _i2=new global::WelneRel.Forms.Xaml.ScaleThicknessExtension();
				global::WelneRel.Forms.Xaml.Image _ItemIcon=new global::WelneRel.Forms.Xaml.Image();
				global::WelneRel.Forms.Xaml.ElementExtension _Id_ElementExtension1 = new global::WelneRel.Forms.Xaml.ElementExtension();
				global::WelneRel.Forms.Xaml.ElementExtension _Value_ElementExtension = new global::WelneRel.Forms.Xaml.ElementExtension();
				global::WelneRel.Forms.Xaml.ScaleThicknessExtension _i3=new global::WelneRel.Forms.Xaml.ScaleThicknessExtension();
				global::WelneRel.Forms.Xaml.DottedLine _DottedLine=new global::WelneRel.Forms.Xaml.DottedLine();
				global::Xamarin.Forms.StackLayout _StackLayout=new global::Xamarin.Forms.StackLayout();
				global::Xamarin.Forms.ViewCell _ViewCell=new global::Xamarin.Forms.ViewCell();
				global::Xamarin.Forms.Internals.NameScope namescope = new global::Xamarin.Forms.Internals.NameScope();
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (_ViewCell, namescope);
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (_StackLayout, namescope);
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (_ItemIcon, namescope);
				global::Xamarin.Forms.Internals.NameScope.SetNameScope (_DottedLine, namescope);
				_StackLayout.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
				_StackLayout.SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, 0.0);
				_Id_ElementExtension.Path="Id";
				_Id_ElementExtension.Tag="Icon";
				global::WelneRel.Forms.Xaml.ElementExtension @__Id_ElementExtension = _Id_ElementExtension;
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider serviceProvider = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider obj1 = serviceProvider;
				global::System.Type targetType = typeof (global::Xamarin.Forms.Xaml.IProvideValueTarget);
				int length = this.parentValues.Length;
				object[] iconTargets = new object[length + 3];
				global::System.Array.Copy (this.parentValues, 0, iconTargets, 3, length);
				iconTargets [0] = _ItemIcon;
				iconTargets [1] = _StackLayout;
				iconTargets [2] = _ViewCell;
				object[] provideParameter = iconTargets;
				obj1.Add (targetType, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (provideParameter, global::Xamarin.Forms.Image.SourceProperty));
				serviceProvider.Add (typeof (global::Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface ("INameScopeProvider"), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope });
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider obj2 = serviceProvider;
				global::System.Type targetType2 = typeof (global::Xamarin.Forms.Xaml.IXamlTypeResolver);
				global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver nsmgr = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
				nsmgr.Add ("", "http://xamarin.com/schemas/2014/forms");
				nsmgr.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				nsmgr.Add ("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				nsmgr.Add ("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				obj2.Add (targetType2, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver (nsmgr, typeof(EquipmentView.StatCellTemplate).Assembly));
				serviceProvider.Add (typeof (global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new XmlLineInfo (152, 24)));
				global::Xamarin.Forms.BindingBase bindingBase = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)@__Id_ElementExtension).ProvideValue (serviceProvider);
				_ItemIcon.SetBinding(global::Xamarin.Forms.Image.SourceProperty, bindingBase);
				_ItemIcon.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
				_ItemIcon.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
				_i0.Value=20.0;
				global::WelneRel.Forms.Xaml.ScaleExtension @___i0=_i0;
				double @__i=((global::Xamarin.Forms.Xaml.IMarkupExtension<double>)@___i0).ProvideValue(null);
				_ItemIcon.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, __i);
				_i1.Value=20.0;
				global::WelneRel.Forms.Xaml.ScaleExtension @___i1=_i1;
				double @__i1=((global::Xamarin.Forms.Xaml.IMarkupExtension<double>)@___i1).ProvideValue(null);
				_ItemIcon.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, __i1);
				_i2.Value=(global::Xamarin.Forms.Thickness)new global::Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("15,0,2,0");
				global::WelneRel.Forms.Xaml.ScaleThicknessExtension @___i2=_i2;
				global::Xamarin.Forms.Thickness @__i2=((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.Thickness>)@___i2).ProvideValue(null);
				_ItemIcon.SetValue(global::Xamarin.Forms.View.MarginProperty, __i2);
				((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)_StackLayout).Children.Add(_ItemIcon);
				_Id_ElementExtension1.Path="Id";
				global::WelneRel.Forms.Xaml.ElementExtension @__Id_ElementExtension1 = _Id_ElementExtension1;
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider serviceProvider1 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider obj3 = serviceProvider1;
				global::System.Type targetType3 = typeof (global::Xamarin.Forms.Xaml.IProvideValueTarget);
				int length1 = this.parentValues.Length;
				object[] leftTextTargets = new object[length1 + 3];
				global::System.Array.Copy (this.parentValues, 0, leftTextTargets, 3, length1);
				leftTextTargets [0] = _DottedLine;
				leftTextTargets [1] = _StackLayout;
				leftTextTargets [2] = _ViewCell;
				object[] provideParameter1 = leftTextTargets;
				obj3.Add (targetType3, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (provideParameter1, global::WelneRel.Forms.Xaml.DottedLine.LeftTextProperty));
				serviceProvider1.Add (typeof (global::Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface ("INameScopeProvider"), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope });
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider obj4 = serviceProvider1;
				global::System.Type targetType4 = typeof (global::Xamarin.Forms.Xaml.IXamlTypeResolver);
				global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver nsmgr1 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
				nsmgr1.Add ("", "http://xamarin.com/schemas/2014/forms");
				nsmgr1.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				nsmgr1.Add ("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				nsmgr1.Add ("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				obj4.Add (targetType4, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver (nsmgr1, typeof(EquipmentView.StatCellTemplate).Assembly));
				serviceProvider1.Add (typeof (global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new XmlLineInfo (153, 29)));
				global::Xamarin.Forms.BindingBase @__Id_ElementExtension1__DottedLine_LeftTextProperty_ = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)@__Id_ElementExtension1).ProvideValue (serviceProvider1);
				_DottedLine.SetBinding(global::WelneRel.Forms.Xaml.DottedLine.LeftTextProperty, @__Id_ElementExtension1__DottedLine_LeftTextProperty_);
				_Value_ElementExtension.Path="Value";
				global::WelneRel.Forms.Xaml.ElementExtension @__Value_ElementExtension = _Value_ElementExtension;
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider serviceProvider2 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider ();
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider obj5 = serviceProvider2;
				global::System.Type targetType5 = typeof (global::Xamarin.Forms.Xaml.IProvideValueTarget);
				int length2 = this.parentValues.Length;
				object[] rightTextTargets = new object[length2 + 3];
				global::System.Array.Copy (this.parentValues, 0, rightTextTargets, 3, length2);
				rightTextTargets [0] = _DottedLine;
				rightTextTargets [1] = _StackLayout;
				rightTextTargets [2] = _ViewCell;
				object[] provideParameter2 = rightTextTargets;
				obj5.Add (targetType5, new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider (provideParameter2, global::WelneRel.Forms.Xaml.DottedLine.RightTextProperty));
				serviceProvider2.Add (typeof (global::Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface ("INameScopeProvider"), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = namescope });
				global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider obj6 = serviceProvider2;
				global::System.Type targetType6 = typeof (global::Xamarin.Forms.Xaml.IXamlTypeResolver);
				global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver nsmgr2 = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver ();
				nsmgr2.Add ("", "http://xamarin.com/schemas/2014/forms");
				nsmgr2.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				nsmgr2.Add ("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				nsmgr2.Add ("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				obj6.Add (targetType6, new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver (nsmgr2, typeof(EquipmentView.StatCellTemplate).Assembly));
				serviceProvider2.Add (typeof (global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider (new XmlLineInfo (153, 62)));
				global::Xamarin.Forms.BindingBase @__Value_ElementExtension__DottedLine_RightTextProperty_ = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)@__Value_ElementExtension).ProvideValue (serviceProvider2);
				_DottedLine.SetBinding(global::WelneRel.Forms.Xaml.DottedLine.RightTextProperty, @__Value_ElementExtension__DottedLine_RightTextProperty_);
				_DottedLine.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
				_DottedLine.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
				_i3.Value=(global::Xamarin.Forms.Thickness)new global::Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("0,0,10,0");
				global::WelneRel.Forms.Xaml.ScaleThicknessExtension @___i3=_i3;
				global::Xamarin.Forms.Thickness @__i3=((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.Thickness>)@___i3).ProvideValue(null);
				_DottedLine.SetValue(global::Xamarin.Forms.View.MarginProperty, __i3);
				((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)_StackLayout).Children.Add(_DottedLine);
				_ViewCell.View=_StackLayout;
				return _ViewCell;
			}
		}
	}
}
