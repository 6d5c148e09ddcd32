using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Lorvinix.Remoting.Properties
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager temp = new ResourceManager("Logos.Remoting.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static Bitmap CR_Doc_P
		{
			get
			{
				object obj = ResourceManager.GetObject("CR_Doc_P", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap CR_Doc_r
		{
			get
			{
				object obj = ResourceManager.GetObject("CR_Doc_r", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap LoPolis_1
		{
			get
			{
				object obj = ResourceManager.GetObject("LoPolis_1", resourceCulture);
				return (Bitmap)obj;
			}
		}
	}
}
