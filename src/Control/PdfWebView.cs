/*
 * Adds a bindable string Uri property, null by default, to the Xamarin.Forms WebView; nothing in
 * this class loads or displays it.
 */
using System;
using Xamarin.Forms;

namespace VeldaRa.Control
{
    public class PdfWebView : WebView
    {
        /// <summary>
        /// Registering it as a BindableProperty lets XAML bindings and the CLR Uri property below
        /// share one stored value.
        /// </summary>
        public static readonly BindableProperty UriProperty = BindableProperty.Create(
            propertyName: "Uri",
            returnType: typeof(string),
            declaringType: typeof(PdfWebView),
            defaultValue: default(string));

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
