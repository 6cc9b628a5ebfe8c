/*
 * Exposes the program's embedded bitmaps as static properties of one internal class. Every image
 * getter passes a fixed key and the shared culture field to one lazily built ResourceManager, then
 * casts the returned object to Bitmap. The culture field and the cached manager are the only
 * shared state. Setting Culture changes the lookup for all later getter calls. The manager is
 * created on first use by whichever getter runs first, so callers need no set-up call before
 * reading an image.
 */
namespace CYTAVIO.TeacherClient
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Globalization;
	using System.Resources;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Gives strongly typed access to the images embedded under the base name
	/// "CYTAVIO.TeacherClient.ResTeacher". The GeneratedCode attribute names
	/// StronglyTypedResourceBuilder, so regenerating from the .resx replaces this file along with
	/// any hand edits. DebuggerNonUserCode makes the debugger step over these getters under Just My
	/// Code.
	/// </summary>
	[CompilerGenerated, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	internal class ResTeacher
	{
		/// <summary>
		/// Culture passed to every GetObject call below. While it is null, ResourceManager resolves
		/// the lookup against the calling thread's CurrentUICulture, so an unset field means the
		/// images follow the UI culture of whichever thread reads them.
		/// </summary>
		private static CultureInfo resourceCulture;
		/// <summary>
		/// Cached manager. It is null until the ResourceManager getter first runs, and after that
		/// every image getter reuses this one instance.
		/// </summary>
		private static ResourceManager resourceMan;

		/// <summary>
		/// Every member is static, so an instance carries no state; callers go through the static
		/// properties instead.
		/// </summary>
		internal ResTeacher()
		{
		}

        /// <summary>
        /// Overrides the culture used by all image getters in the class. For example, after it is
        /// set to fr-FR, a getter looks for its key in an fr-FR satellite, then in fr, then in the
        /// neutral resources of the main assembly, following standard resource fallback.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
            	// The value is stored as given, including null, which returns the lookup to
            	// CurrentUICulture. Nothing already fetched is reloaded; only later getter calls
            	// see the change.
            	resourceCulture = value;
            }
        }

		/// <summary>
		/// Creates the manager on first read and returns the cached instance on every read after
		/// that.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				// ReferenceEquals tests for null directly, without going through any overloaded
				// equality operator.
				if (object.ReferenceEquals(resourceMan, null))
				{
					// The base name must match the embedded .resources name exactly, and satellite
					// assemblies are searched relative to the assembly that holds this class. A
					// wrong base name is not detected here; it surfaces at the first GetObject
					// call as a MissingManifestResourceException.
					ResourceManager manager = new ResourceManager("CYTAVIO.TeacherClient.ResTeacher", typeof(ResTeacher).Assembly);
					resourceMan = manager;
				}
				return resourceMan;
			}
		}

        /// <summary>
        /// Each image getter below follows this pattern. The key string equals the property name,
        /// spelled exactly, and a fresh lookup runs on every read, so this class keeps no image
        /// between calls.
        /// </summary>
        internal static Bitmap BtnStyle1
        {
            get
            {
                // GetObject returns null when the key is absent from every culture searched, so a
                // renamed or removed image makes this property return null rather than throw.
                object obj = ResourceManager.GetObject("BtnStyle1", resourceCulture);
                // The cast passes a null through as a null Bitmap, but throws InvalidCastException
                // if the entry under this key holds some other type, such as a string.
                return (Bitmap)obj;
            }
        }

        internal static Bitmap BtnStyle1Down
        {
            get
            {
                object obj = ResourceManager.GetObject("BtnStyle1Down", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap BtnStyle2
        {
            get
            {
                object obj = ResourceManager.GetObject("BtnStyle2", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap BtnStyle2Down
        {
            get
            {
                object obj = ResourceManager.GetObject("BtnStyle2Down", resourceCulture);
                return (Bitmap)obj;
            }
        }

		/// <summary>
		/// Keys are case-sensitive under the default ResourceManager settings, so Close and
		/// NewClose are separate entries and neither can stand in for the other.
		/// </summary>
		internal static Bitmap Close
		{
			get
			{
				object obj = ResourceManager.GetObject("Close", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap CloseDown
		{
			get
			{
				object obj = ResourceManager.GetObject("CloseDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		/// <summary>
		/// Like every getter here, this reads resourceCulture at the moment of the call, so a
		/// Culture change between two reads can yield images from different cultures.
		/// </summary>
		internal static Bitmap LoginMain
		{
			get
			{
				object obj = ResourceManager.GetObject("LoginMain", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap Min
		{
			get
			{
				object obj = ResourceManager.GetObject("Min", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap MinDown
		{
			get
			{
				object obj = ResourceManager.GetObject("MinDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

        /// <summary>
        /// These four keys differ only in their suffix. Each is fetched on its own, so a missing
        /// entry yields null for that one property and leaves the others working.
        /// </summary>
        internal static Bitmap NewADown
        {
            get
            {
                object obj = ResourceManager.GetObject("NewADown", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewALeft
        {
            get
            {
                object obj = ResourceManager.GetObject("NewALeft", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewARight
        {
            get
            {
                object obj = ResourceManager.GetObject("NewARight", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewAUp
        {
            get
            {
                object obj = ResourceManager.GetObject("NewAUp", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewBarbg
        {
            get
            {
                object obj = ResourceManager.GetObject("NewBarbg", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewBigBg
        {
            get
            {
                object obj = ResourceManager.GetObject("NewBigBg", resourceCulture);
                return (Bitmap)obj;
            }
        }

		/// <summary>
		/// NewBtn, NewBtnSmall and NewButton are three distinct keys, each with its own Down
		/// counterpart. A typo in any key string still compiles and only shows up as a null image
		/// at run time.
		/// </summary>
		internal static Bitmap NewBtn
		{
			get
			{
				object obj = ResourceManager.GetObject("NewBtn", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewBtnDown
		{
			get
			{
				object obj = ResourceManager.GetObject("NewBtnDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewBtnSmall
		{
			get
			{
				object obj = ResourceManager.GetObject("NewBtnSmall", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewBtnSmallDown
		{
			get
			{
				object obj = ResourceManager.GetObject("NewBtnSmallDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewButton
		{
			get
			{
				object obj = ResourceManager.GetObject("NewButton", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewButtonDown
		{
			get
			{
				object obj = ResourceManager.GetObject("NewButtonDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewCamDefault
		{
			get
			{
				object obj = ResourceManager.GetObject("NewCamDefault", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewChangeModeBg
		{
			get
			{
				object obj = ResourceManager.GetObject("NewChangeModeBg", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewClassBoard
		{
			get
			{
				object obj = ResourceManager.GetObject("NewClassBoard", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewClassBoardDown
		{
			get
			{
				object obj = ResourceManager.GetObject("NewClassBoardDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		/// <summary>
		/// Three entries share the NewClassBoard prefix. Each is stored and looked up as a separate
		/// image; nothing here derives one image from another.
		/// </summary>
		internal static Bitmap NewClassBoardSelected
		{
			get
			{
				object obj = ResourceManager.GetObject("NewClassBoardSelected", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewClassHandout
		{
			get
			{
				object obj = ResourceManager.GetObject("NewClassHandout", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewClassHandoutDown
		{
			get
			{
				object obj = ResourceManager.GetObject("NewClassHandoutDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewClassHandoutSelected
		{
			get
			{
				object obj = ResourceManager.GetObject("NewClassHandoutSelected", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewClose
		{
			get
			{
				object obj = ResourceManager.GetObject("NewClose", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewCloseDown
		{
			get
			{
				object obj = ResourceManager.GetObject("NewCloseDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewCloseOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewCloseOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopBg
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopBg", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopBoard
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopBoard", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopBoardOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopBoardOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopCam
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopCam", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopCamBg
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopCamBg", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopCamOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopCamOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopChat
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopChat", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopChatOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopChatOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopClass
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopClass", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopClassOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopClassOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopExpand
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopExpand", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopNetwork
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopNetwork", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopNetworkOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopNetworkOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopRecord
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecord", resourceCulture);
				return (Bitmap) obj;
			}
		}

		/// <summary>
		/// The resource name is the whole property name, including the HLine suffix, because
		/// GetObject does no prefix or partial matching on keys.
		/// </summary>
		internal static Bitmap NewDesktopRecordHLine
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecordHLine", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopRecording
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecording", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopRecordOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecordOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopRecordPause
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecordPause", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopRecordPauseOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecordPauseOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopRecordStop
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecordStop", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopRecordStopOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecordStopOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopRecordVLine
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopRecordVLine", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopShrink
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopShrink", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopTitle
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopTitle", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopVideo
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopVideo", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewDesktopVideoOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewDesktopVideoOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

        /// <summary>
        /// Adding an image means adding its entry to the .resx and a getter whose key string is
        /// identical to the entry name. Regenerating from the .resx keeps the two in step.
        /// </summary>
        internal static Bitmap NewIconAnnounce
        {
            get
            {
                object obj = ResourceManager.GetObject("NewIconAnnounce", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewIconBoard
        {
            get
            {
                object obj = ResourceManager.GetObject("NewIconBoard", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewIconCam
        {
            get
            {
                object obj = ResourceManager.GetObject("NewIconCam", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewIconChat
        {
            get
            {
                object obj = ResourceManager.GetObject("NewIconChat", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap NewIconQuestion
        {
            get
            {
                object obj = ResourceManager.GetObject("NewIconQuestion", resourceCulture);
                return (Bitmap)obj;
            }
        }

        /// <summary>
        /// This key is Newlogo with a lower-case l, unlike its neighbours. Because lookups are
        /// case-sensitive by default, the string must keep that exact casing to find its entry.
        /// </summary>
        internal static Bitmap Newlogo
        {
            get
            {
                object obj = ResourceManager.GetObject("Newlogo", resourceCulture);
                return (Bitmap)obj;
            }
        }

		internal static Bitmap NewMenu
		{
			get
			{
				object obj = ResourceManager.GetObject("NewMenu", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewMin
		{
			get
			{
				object obj = ResourceManager.GetObject("NewMin", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewMinDown
		{
			get
			{
				object obj = ResourceManager.GetObject("NewMinDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewMinOver
		{
			get
			{
				object obj = ResourceManager.GetObject("NewMinOver", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewPenSet
		{
			get
			{
				object obj = ResourceManager.GetObject("NewPenSet", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewSmallClose
		{
			get
			{
				object obj = ResourceManager.GetObject("NewSmallClose", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewStudentQuestion
		{
			get
			{
				object obj = ResourceManager.GetObject("NewStudentQuestion", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewTitleBg
		{
			get
			{
				object obj = ResourceManager.GetObject("NewTitleBg", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewTop
		{
			get
			{
				object obj = ResourceManager.GetObject("NewTop", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewVideoClose
		{
			get
			{
				object obj = ResourceManager.GetObject("NewVideoClose", resourceCulture);
				return (Bitmap) obj;
			}
		}

		internal static Bitmap NewVideoCloseDown
		{
			get
			{
				object obj = ResourceManager.GetObject("NewVideoCloseDown", resourceCulture);
				return (Bitmap) obj;
			}
		}

		/// <summary>
		/// The last getter keeps the same contract as the rest. A null return means the key was
		/// found in no culture searched. An exception means either the resources for the base name
		/// are missing or the entry holds a type other than Bitmap.
		/// </summary>
		internal static Bitmap SelectBg
		{
			get
			{
				object obj = ResourceManager.GetObject("SelectBg", resourceCulture);
				return (Bitmap) obj;
			}
		}
	}
}
