// Stands in for ZXing.Net.Mobile's MobileBarcodeScanningOptions: how the camera scanner is asked to decode.
using System.Collections.Generic;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();

        public bool? TryHarder { get; set; }

        public int DelayBetweenContinuousScans { get; set; }

        public int DelayBetweenAnalyzingFrames { get; set; }
    }
}
