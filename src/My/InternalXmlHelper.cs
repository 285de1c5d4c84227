/*
 * Helpers for XML access on System.Xml.Linq elements: value and attribute getters and setters that
 * act on the first element of a sequence, attribute factories, and removal of namespace
 * declarations. CreateNamespaceAttribute tags each declaration it builds with its XNamespace as an
 * annotation. RemoveNamespaceAttributes later removes only declarations whose annotation matches
 * one of the given namespaces. GetNamespace caches an XNamespace in a field the caller owns, and
 * the nested closure class holds a namespace array so the removal can be applied element by
 * element.
 */
namespace wordpass.My {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Xml.Linq;

    using Microsoft.VisualBasic;

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::Microsoft.VisualBasic.CompilerServices.OptionText()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class InternalXmlHelper {

        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private InternalXmlHelper() {
        }

        /// <summary>
        /// Returns the value of the first element, or null for an empty sequence; later elements
        /// are never read.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static string get_Value(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source) {
            foreach (XElement elem in source) {
                return elem.Value;
            }
            return null;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void set_Value(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, string value) {
            foreach (XElement elem in source) {
                elem.Value = value;
                break;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static string get_AttributeValue(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, global::System.Xml.Linq.XName name) {
            foreach (XElement elem in source) {
                return ((string)elem.Attribute(name));
            }
            return null;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void set_AttributeValue(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, global::System.Xml.Linq.XName name, string value) {
            foreach (XElement elem in source) {
                elem.SetAttributeValue(name, value);
                break;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static string get_AttributeValue(global::System.Xml.Linq.XElement source, global::System.Xml.Linq.XName name) {
            return ((string)source.Attribute(name));
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static void set_AttributeValue(global::System.Xml.Linq.XElement source, global::System.Xml.Linq.XName name, string value) {
            source.SetAttributeValue(name, value);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XAttribute CreateAttribute(global::System.Xml.Linq.XName name, object value) {
            if ((value == null)) {
                return null;
            }
            return new global::System.Xml.Linq.XAttribute(name, value);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XAttribute CreateNamespaceAttribute(global::System.Xml.Linq.XName name, global::System.Xml.Linq.XNamespace ns) {
            XAttribute attribute = new XAttribute(name, ns.NamespaceName);
            attribute.AddAnnotation(ns);
            return attribute;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static object RemoveNamespaceAttributes(global::System.Xml.Linq.XNamespace[] ns, object obj) {
            if (((ns != null) 
                        && (obj != null))) {
                XElement elem = (obj as XElement);
                if ((elem != null)) {
                    return RemoveNamespaceAttributes(ns, elem);
                }
                global::System.Collections.IEnumerable collection = (obj as global::System.Collections.IEnumerable);
                if ((collection != null)) {
                    return RemoveNamespaceAttributes(ns, collection);
                }
            }
            return obj;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XElement RemoveNamespaceAttributes(global::System.Xml.Linq.XNamespace[] ns, global::System.Xml.Linq.XElement e) {
            if (((ns != null) 
                        && (e != null))) {
                XAttribute attribute = e.FirstAttribute;
                while ((attribute != null)) {
                    // The next attribute is read before any removal, because a removed attribute
                    // is detached and no longer links to its sibling.
                    XAttribute nextAttribute = attribute.NextAttribute;
                    if (attribute.IsNamespaceDeclaration) {
                        XNamespace attrNs = attribute.Annotation<XNamespace>();
                        if ((attrNs != null)) {
                            int i = 0;
                            int length = (ns.Length - 1);
                            for (i = 0; (i <= length); i++) {
                                // XNamespace instances are atomized, so == identifies the same
                                // namespace; the loop stops at the first match.
                                if ((attrNs == ns[i])) {
                                    attribute.Remove();
                                    break;
                                }
                            }
                        }
                    }
                    attribute = nextAttribute;
                }
            }
            return e;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XNamespace GetNamespace(ref global::System.Xml.Linq.XNamespace xns, string ns) {
            if ((xns == null)) {
                xns = XNamespace.Get(ns);
            }
            return xns;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::Microsoft.VisualBasic.CompilerServices.OptionText()]
        private sealed class RemoveNamespaceAttributesClosure {

            private readonly global::System.Xml.Linq.XNamespace[] m_ns;

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal RemoveNamespaceAttributesClosure(global::System.Xml.Linq.XNamespace[] ns) {
                this.m_ns = ns;
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal global::System.Xml.Linq.XElement ProcessXElement(global::System.Xml.Linq.XElement elem) {
                return InternalXmlHelper.RemoveNamespaceAttributes(this.m_ns, elem);
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal object ProcessObject(object obj) {
                XElement elem = (obj as XElement);
                if ((elem != null)) {
                    return InternalXmlHelper.RemoveNamespaceAttributes(this.m_ns, elem);
                }
                return obj;
            }
        }
    }
}
