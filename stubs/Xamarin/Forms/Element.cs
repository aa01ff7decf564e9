// Stands in for Xamarin.Forms' BindableObject, BindableProperty and Element: plain values, no binding engine.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>
    /// Values set through SetValue sit in a dictionary apart from the plain properties, so setting
    /// a BindableProperty does not change the matching property and raises no change event. An
    /// unset one reads as null. In Xamarin.Forms the properties are backed by the bindable store,
    /// changes are announced, and an unset property gives its default value.
    /// </summary>
    public sealed class BindableProperty
    {
        internal BindableProperty()
        {
        }
    }

    public class Binding
    {
        public Binding(string path, string stringFormat = null)
        {
        }
    }

    public class PropertyChangingEventArgs : EventArgs
    {
    }

    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class BindableObject
    {
        readonly ConcurrentDictionary<BindableProperty, object> Values = new ConcurrentDictionary<BindableProperty, object>();

        // Never raised.
        public event PropertyChangingEventHandler PropertyChanging
        {
            add { }
            remove { }
        }

        public IDispatcher Dispatcher => Device.Dispatcher;

        public void SetValue(BindableProperty property, object value)
        {
            Values[property] = value;
        }

        public object GetValue(BindableProperty property)
        {
            return Values.TryGetValue(property, out object Value) ? Value : null;
        }

        public void SetBinding(BindableProperty targetProperty, string path)
        {
            SetBinding(targetProperty, new Binding(path));
        }

        // Bindings are not evaluated.
        public void SetBinding(BindableProperty targetProperty, Binding binding)
        {
        }
    }

    public class Element : BindableObject
    {
        internal NameScope NameScope;

        public Element Parent { get; set; }

        public object FindByName(string name)
        {
            Element Owner = this;
            while (Owner != null && Owner.NameScope == null)
            {
                Owner = Owner.Parent;
            }
            return Owner?.NameScope.FindByName(name);
        }

        public T FindByName<T>(string name)
        {
            return (T)FindByName(name);
        }

        // The views a host walks to show the page: the content, the children, a layout's header.
        public virtual IEnumerable<Element> LogicalChildren => Array.Empty<Element>();

        protected static IEnumerable<Element> Present(params Element[] elements)
        {
            return elements.Where(e => e != null);
        }
    }
}

namespace Xamarin.Forms.Internals
{
    public class NameScope
    {
        readonly ConcurrentDictionary<string, object> Names = new ConcurrentDictionary<string, object>();

        public void RegisterName(string name, object scopedElement)
        {
            Names[name] = scopedElement;
        }

        public object FindByName(string name)
        {
            return Names.TryGetValue(name, out object Found) ? Found : null;
        }
    }
}
