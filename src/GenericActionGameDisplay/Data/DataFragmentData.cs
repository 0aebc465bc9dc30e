using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay.Data
{
    public class DataFragmentData
    {
        /// <summary>
        /// Minus one marks no data assigned yet; unlockRefId uses the same default.
        /// </summary>
        public int dataId = -1;

        public int fragmentId = 0;

        // the correct order this file should be in for completetion
        public int correctOrder = 0;

        /// <summary>
        /// Compared with correctOrder to judge completion; both start at 0.
        /// </summary>
        public int currentOrder = 0;

        public string sliceLetter = "A";

        // text data
        public string text = "";

        // data key to get data test and image for this data slice
        public int unlockRefId = -1;

        public string textAdjusted = "";
    }
}
