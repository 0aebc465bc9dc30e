using System.Collections.Generic;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// The pool of display slots that the managers fill every frame and Draw draws. A slot handed
    /// out is displayed until the list is reset; the pool grows when every slot is taken.
    /// </summary>
    public class SpriteDisplayDataManager
    {
        public List<DisplayDataGameVersion> displayList = new List<DisplayDataGameVersion>(200);

        public DisplayDataGameVersion getNextAvailableDisplay()
        {
            foreach (DisplayDataGameVersion d in displayList)
            {
                if (!d.isDisplayed)
                {
                    d.isDisplayed = true;
                    return d;
                }
            }
            DisplayDataGameVersion newDisplay = new DisplayDataGameVersion();
            newDisplay.isDisplayed = true;
            displayList.Add(newDisplay);
            return newDisplay;
        }

        public void resetDisplayList()
        {
            foreach (DisplayDataGameVersion d in displayList) d.isDisplayed = false;
        }
    }
}
