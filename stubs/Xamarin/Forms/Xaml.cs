// Stands in for Xamarin.Forms.Xaml: the page attributes and the loader that builds a page from its embedded .xaml at run time.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    /// <summary>
    /// Pages are built by reading their .xaml at run time whatever compilation option is given.
    /// Markup extensions in braces, such as bindings and static resources, are skipped, so the
    /// property keeps its prior value, where Xamarin.Forms evaluates them.
    /// </summary>
    public enum XamlCompilationOptions
    {
        Compile = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        /// <summary>
        /// The option is ignored here; in Xamarin.Forms it decides whether the XAML is compiled at
        /// build time.
        /// </summary>
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute(string filePath)
        {
        }
    }

    public static class Extensions
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly ConcurrentDictionary<Type, XElement> Roots = new ConcurrentDictionary<Type, XElement>();

        // Builds the tree of the .xaml whose x:Class is callingType onto view: properties, handlers, content, x:Names.
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            XElement Root = Roots.GetOrAdd(callingType, Find);
            NameScope Scope = new NameScope();
            ((Element)(object)view).NameScope = Scope;
            Fill(view, Root, view, Scope);
            return view;
        }

        static XElement Find(Type type)
        {
            Assembly Owner = type.Assembly;
            foreach (AssemblyName Referenced in Owner.GetReferencedAssemblies())
            {
                Assembly.Load(Referenced);
            }
            return Owner.GetManifestResourceNames().Where(n => n.EndsWith(".xaml")).Select(n =>
            {
                using (Stream Xaml = Owner.GetManifestResourceStream(n))
                {
                    return XDocument.Load(Xaml).Root;
                }
            }).FirstOrDefault(r => (string)r.Attribute(X + "Class") == type.FullName)
                ?? throw new InvalidOperationException("No .xaml has x:Class " + type.FullName);
        }

        static object Create(XElement element, object root, NameScope scope)
        {
            if (element.Name.LocalName == "DataTemplate")
            {
                XElement Content = element.Elements().First();
                return new DataTemplate(() => Create(Content, root, new NameScope()));
            }
            Type Made = TypeOf(element.Name, (string)element.Attribute(X + "TypeArguments"), element)
                ?? throw new InvalidOperationException("XAML: unknown element " + element.Name);
            if (element.Name.Namespace == X)
            {
                return Convert(element.Value, Made);
            }
            object Value = Activator.CreateInstance(Made);
            Fill(Value, element, root, scope);
            return Value;
        }

        static void Fill(object target, XElement element, object root, NameScope scope)
        {
            Type Target = target.GetType();
            // An attribute that names no writable property or event is passed over silently, as
            // are x: attributes other than Name, where the Xamarin.Forms XAML parser reports an
            // unknown property as an error.
            foreach (XAttribute Attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && !a.Value.StartsWith("{")))
            {
                string Name = Attribute.Name.LocalName;
                string[] Attached = Name.Split('.');
                if (Attribute.Name.Namespace == X)
                {
                    if (Name == "Name")
                    {
                        scope.RegisterName(Attribute.Value, target);
                    }
                }
                else if (Attached.Length == 2)
                {
                    XNamespace Ns = Attribute.Name.Namespace == XNamespace.None ? element.GetDefaultNamespace() : Attribute.Name.Namespace;
                    Attach(TypeOf(Ns + Attached[0], null, element), Attached[1], target, Attribute.Value);
                }
                else if (Target.GetProperty(Name) is PropertyInfo Property && Property.CanWrite)
                {
                    Property.SetValue(target, Convert(Attribute.Value, Property.PropertyType));
                }
                else if (Target.GetEvent(Name) is EventInfo Event)
                {
                    Event.AddEventHandler(target, Handler(Event.EventHandlerType, root, Attribute.Value));
                }
            }
            foreach (XElement Child in element.Elements())
            {
                string[] Owner = Child.Name.LocalName.Split('.');
                if (Owner.Length == 1)
                {
                    object Value = Create(Child, root, scope);
                    if (Value is IGestureRecognizer Gesture)
                    {
                        ((View)target).GestureRecognizers.Add(Gesture);
                    }
                    else if (target is IList Items)
                    {
                        Items.Add(Value);
                    }
                    else
                    {
                        SetOrAdd(target, Target.GetProperty(Target.GetCustomAttribute<ContentPropertyAttribute>().Name), new[] { Value }, root, scope);
                    }
                    continue;
                }
                Type OwnerType = TypeOf(Child.Name.Namespace + Owner[0], null, Child);
                PropertyInfo Property = Target.GetProperty(Owner[1]);
                if (OwnerType != null && OwnerType.IsAssignableFrom(Target))
                {
                    if (Property != null)
                    {
                        SetOrAdd(target, Property, Child.Elements(), root, scope);
                    }
                }
                else
                {
                    Attach(OwnerType, Owner[1], target, Child.Elements().First());
                }
            }

            void Attach(Type owner, string property, object bindable, object value)
            {
                // A missing static Set method for an attached property is ignored here instead of
                // being reported.
                MethodInfo Set = owner?.GetMethod("Set" + property, BindingFlags.Public | BindingFlags.Static);
                if (Set != null)
                {
                    Type Wanted = Set.GetParameters()[1].ParameterType;
                    Set.Invoke(null, new[] { bindable, value is XElement Xml ? Create(Xml, root, scope) : Convert((string)value, Wanted) });
                }
            }
        }

        // A content or property element: set the property when it takes the value, otherwise add to its collection.
        static void SetOrAdd(object target, PropertyInfo property, IEnumerable values, object root, NameScope scope)
        {
            object[] Values = values.Cast<object>().Select(v => v is XElement Xml ? Create(Xml, root, scope) : v).ToArray();
            if (property.CanWrite && Values.Length == 1 && property.PropertyType.IsInstanceOfType(Values[0]))
            {
                property.SetValue(target, Values[0]);
                return;
            }
            IList Items = (IList)property.GetValue(target);
            foreach (object Value in Values)
            {
                Items.Add(Value);
            }
        }

        static Delegate Handler(Type type, object root, string method)
        {
            return root.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == method).Select(m => Delegate.CreateDelegate(type, root, m, false)).FirstOrDefault(d => d != null)
                ?? throw new InvalidOperationException("XAML: " + root.GetType() + " has no handler " + method + " for " + type.Name);
        }

        // Default xmlns -> Xamarin.Forms, clr-namespace:N -> N (in any loaded assembly), x: -> System; null when unknown.
        static Type TypeOf(XName name, string typeArguments, XElement context)
        {
            string Ns = name.Namespace == X ? "System"
                : name.NamespaceName.StartsWith("clr-namespace:") ? name.NamespaceName.Substring(14).Split(';')[0] : "Xamarin.Forms";
            XName[] Arguments = (typeArguments?.Split(',') ?? new string[0]).Select(a => a.Trim().Split(':'))
                .Select(p => p.Length == 1 ? context.GetDefaultNamespace() + p[0] : context.GetNamespaceOfPrefix(p[0]) + p[1]).ToArray();
            string FullName = Ns + "." + name.LocalName + (Arguments.Length > 0 ? "`" + Arguments.Length : "");
            Type Found = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(FullName)).FirstOrDefault(t => t != null);
            return Arguments.Length > 0 ? Found.MakeGenericType(Arguments.Select(a => TypeOf(a, null, context)).ToArray()) : Found;
        }

        static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        static object Convert(string text, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(double) && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            {
                // A word such as Medium where any double is wanted is read as a named font size
                // here, where Xamarin.Forms applies named sizes only through its font size
                // converter.
                return Device.GetNamedSize(Enum.Parse<NamedSize>(text), null);
            }
            if (type == typeof(string) || type.IsPrimitive)
            {
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            object Named = type.GetField(text, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
            MethodInfo FromString = type.GetMethod("op_Implicit", new[] { typeof(string) });
            if (Named != null)
            {
                return Named;
            }
            if (FromString != null)
            {
                return FromString.Invoke(null, new object[] { text });
            }
            if (type == typeof(GridLength))
            {
                return new GridLength(text == "*" || text == "Auto" ? 1 : Number(text.TrimEnd('*')));
            }
            if (type == typeof(Rectangle))
            {
                double[] N = text.Split(',').Select(Number).ToArray();
                return new Rectangle(N[0], N[1], N[2], N[3]);
            }
            // Colours, thicknesses and layout options carry no value.
            return type.IsValueType ? Activator.CreateInstance(type) : throw new FormatException("XAML: cannot convert '" + text + "' to " + type);
        }
    }
}
