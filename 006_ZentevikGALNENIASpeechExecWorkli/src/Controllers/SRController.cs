using System;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The speech recognition of the worklist as far as the licence decides it: whether the
    /// recognition functions are offered.
    /// </summary>
    public class SRController
    {
        /// <summary>The controller of the running program.</summary>
        public static SRController I => ObjectFactory.GetInstance<SRController>(true);

        /// <summary>Raised when the recognition functions are switched on (true) or off (false).</summary>
        public static event Action<bool> SRRelatedUIChanged;

        /// <summary>The recognition functions are offered.</summary>
        public static bool IsSRAvailable { get; private set; }

        /// <summary>Offers (true) or withdraws (false) the recognition functions in the UI.</summary>
        public static void UpdateSRRelatedUI(bool srAvailable)
        {
            Trace.LogEnter(nameof(SRController), nameof(UpdateSRRelatedUI), "{0}", srAvailable);
            IsSRAvailable = srAvailable;
            SRRelatedUIChanged?.Invoke(srAvailable);
        }

        /// <summary>The recognition licence was returned: recognition is no longer available.</summary>
        public virtual void SRLicenseRevoked()
        {
            Trace.LogEnter(nameof(SRController), nameof(SRLicenseRevoked));
            IsSRAvailable = false;
        }
    }
}
