/*
 * Posts form-encoded text to the stored base address plus a method name, and returns the text
 * content of the XML reply.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Xml.Linq;
using System.Net;

namespace DaldeLia
{
	class WebMethods
	{
		private string Global_Uri;

		public WebMethods(string Uri)
		{
			Global_Uri = Uri;
		}

		public string CallWebService(string Method, string Param)
		{
			string XmlResult = "";
			
			try
			{
				using (WebClient client = new WebClient())
				{
					client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

					XmlResult = client.UploadString(Global_Uri + Method, Param);
					XElement xml = XElement.Parse(XmlResult);
					XmlResult = xml.Value;
				}
			}
			catch (Exception)
			{
				// Any network or XML parse failure yields an empty string, so callers cannot tell
				// a failure from an empty reply.
				XmlResult = "";
			}

			return XmlResult;
		}
    }
}
