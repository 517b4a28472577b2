/*
 * Collects the arguments for Xamarin.Forms' BindableProperty.Create through chained setters, each
 * returning the same builder, and hands them over in one call to Create. No setter checks its
 * argument, so a missing name or type only surfaces when Create runs.
 */
using System;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings
{
    /// <summary>
    /// Fluent front for BindableProperty.Create; the binding mode defaults to OneWay.
    /// </summary>
    public class BindablePropertyBuilder
    {
        private string propertyName;
        private Type returnType;
        private Type declaringType;
        private object defaultValue;
        private BindingMode defaultBindingMode = BindingMode.OneWay;
        /// <summary>
        /// Null unless set; it becomes Create's propertyChanged argument, and the other callbacks
        /// keep BindableProperty's defaults.
        /// </summary>
        private BindableProperty.BindingPropertyChangedDelegate propertyChanged;

        public BindablePropertyBuilder SetPropertyName(string name)
        {
            propertyName = name;
            return this;
        }

        public BindablePropertyBuilder SetReturnType(Type type)
        {
            returnType = type;
            return this;
        }

        public BindablePropertyBuilder SetDeclaringType(Type type)
        {
            declaringType = type;
            return this;
        }

        public BindablePropertyBuilder SetDefaultValue(object value)
        {
            defaultValue = value;
            return this;
        }

        public BindablePropertyBuilder SetDefaultBindingMode(BindingMode mode)
        {
            defaultBindingMode = mode;
            return this;
        }

        public BindablePropertyBuilder SetPropertyChangedDelegate(BindableProperty.BindingPropertyChangedDelegate changed)
        {
            propertyChanged = changed;
            return this;
        }

        /// <summary>
        /// Every call builds a new BindableProperty from the current settings, so calling it twice
        /// yields two distinct properties.
        /// </summary>
        public BindableProperty Create()
        {
            return BindableProperty.Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, propertyChanged: propertyChanged);
        }
    }
}
