/*
 * Describes one native integration by returning its name, display name, version and native library
 * paths for iOS and Android, with both native class names left empty. A private property creates
 * the single instance on its first read.
 */
using UnityEngine;
using Soomla.Traceback;

namespace Soomla.Traceback.Integrations {
    public class AdMobTracebackIntegration : NativeTracebackIntegration {

        private const string TAG = "SoomlaTraceback AdMobIntegration";
    
        private static AdMobTracebackIntegration instance = null;
        /// <summary>
        /// The private constructor keeps other code from creating instances, so only the Instance
        /// property makes one.
        /// </summary>
        private AdMobTracebackIntegration() {}
        private static AdMobTracebackIntegration Instance {
            get {
                if(instance == null) {
                    instance = new AdMobTracebackIntegration();
                }
                return instance;
            }
        }

        /// <summary>
        /// This is the lower-case key, while GetIntegrationDisplayName returns the capitalised
        /// form.
        /// </summary>
        public override string GetIntegrationName() {
            return "admob";
        }

        public override string GetIntegrationDisplayName() {
            return "AdMob";
        }

        public override string GetIntegrationVersion() {
            return "1.1.7";
        }

        /// <summary>
        /// A new array is built on each call and lists the iOS static library first, then the
        /// Android jar.
        /// </summary>
        public override string[] GetDependencies() {
            return new string[] {
                "Plugins/iOS/SoomlaTraceback/libAdMobTracebackIntegration.a", 
                "Plugins/Android/SoomlaTraceback/libs/AdMobTracebackIntegration.jar"
            };
        }

        public override string GetiOSClassName() {
            return "";
        }

        public override string GetAndroidClassName() {
            return "";
        }
    }
}
