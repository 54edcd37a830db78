/*
 * Describes the MoPub integration to the traceback framework by overriding the base class's
 * metadata methods with fixed values: a name, a display name, a version string and the native
 * library paths it depends on.
 */
namespace Soomla.Traceback.Integrations {
	public class MoPubTracebackIntegration : NativeTracebackIntegration {
		private const string TAG = "SoomlaTraceback MoPubIntegration";

		private static MoPubTracebackIntegration instance;

		private MoPubTracebackIntegration() {}

		/// <summary>
		/// Creates the single instance on first access; the private constructor stops other code
		/// from making more.
		/// </summary>
		private static MoPubTracebackIntegration Instance {
			get {
				if (instance == null) {
					instance = new MoPubTracebackIntegration();
				}

				return instance;
			}
		}

		public override string GetIntegrationName() {
			return "mopub";
		}

		public override string GetIntegrationDisplayName() {
			return "MoPub";
		}

		public override string GetIntegrationVersion() {
			return "1.1.9";
		}

		/// <summary>
		/// One iOS static library and one Android jar, both given as paths under Plugins.
		/// </summary>
		public override string[] GetDependencies() {
			return new string[]{"Plugins/iOS/SoomlaTraceback/libMoPubTracebackIntegration.a", "Plugins/Android/SoomlaTraceback/libs/MoPubTracebackIntegration.jar"};
		}

		public override string GetiOSClassName() {
			return "";
		}

		public override string GetAndroidClassName() {
			return "";
		}

	}

}
