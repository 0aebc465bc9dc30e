/*
 * Turns an examined object into result cards and keeps them in a queue that the display reads from
 * the front. addResults asks the save data how much of the object's data is already held. It then
 * unlocks a single data entry in full, adds one new fragment picked through
 * getRandomDataFragNotUsed, or queues a duplicate notice. It records progress in the save data
 * along the way and returns a code to the caller. currentResult and clearCurrentResult peek at the
 * front card and drop it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using GenericActionGameDisplay.Data;


namespace GenericActionGameDisplay
{
    public class SearchResultData
    {

        /// <summary>
        /// Pending cards, oldest first; addResults appends to the end and clearCurrentResult
        /// removes the first one.
        /// </summary>
        public List<Data> results = new List<Data>();
        Data d = new Data();
        /// <summary>
        /// Scratch state shared across calls; addResults resets returnType and count at its start,
        /// so neither carries over from an earlier call.
        /// </summary>
        int count = 0, returnType = -1;
        DisplayDataMasterCollection.dataObjects.dataTypeEnum type;

        /// <summary>
        /// Returns the first queued card without removing it, or a new empty Data when the queue is
        /// empty.
        /// </summary>
        public Data currentResult()
        {
            foreach (Data d in results)
            {
                return d;
            }

            return new Data();

        }

        /// <summary>
        /// Removes the first card. The break right after Remove is needed, because continuing a
        /// foreach over a list that has just changed throws.
        /// </summary>
        public void clearCurrentResult()
        {
            foreach (Data d in results)
            {
                results.Remove(d);
                break;
            }
        }

        /// <summary>
        /// Return codes: -1 means nothing was added, 1 a first or second fragment, 2 a duplicate, 3
        /// the third fragment that completes the set, and 4 a single data entry unlocked. count
        /// starts as the save data's tally for this exam id.
        /// </summary>
        public int addResults(int examId, StoryData.CoreSaveData core, DisplayDataMasterCollection masterCollection, int randomNumber)            
        {

            

            returnType = -1;
            count = core.getDataFragCount(examId);
            type = masterCollection.getExamDataTypeById(examId);
            

            //single data
            if (type == DisplayDataMasterCollection.dataObjects.dataTypeEnum.SingleData)
            {
                foreach (DisplayDataMasterCollection.dataObjects dataObject in masterCollection.dataHighLevelList)
                {
                    if (dataObject.examId == examId)
                    {
                        d = new Data();
                        d.headerTxt = dataObject.dataName;
                        d.detailTxt = dataObject.dataText;

                        foreach (DataFragmentData frag in masterCollection.dataFragList)
                        {
                            // Fragment 1 of a single data entry supplies the card's unlock
                            // reference id. That fragment is also recorded in the save data before
                            // dataUnlocked refreshes the perks derived from unlocked entries.
                            if (frag.dataId == dataObject.dataId & frag.fragmentId == 1)
                            {
                                d.refId = frag.unlockRefId;
                                core.addDataFrag(dataObject, frag);
                                break;
                            }
                        }

                        d.value = dataObject.examId;
                        d.type = Data.SearchType.data;
                        results.Add(d);
                        returnType = 4;
                        core.dataUnlocked();
                    }
                }

                



            }
            else  // fragment type being added
            {

                // A tally of 3 or 4 means every fragment is already held or the set is unlocked,
                // so a duplicate card is queued instead.
                if (count == 4 | count == 3)
                {
                    d = new Data();
                    d.headerTxt = "Duplicate - Data";
                    d.detailTxt = "No data added";
                    d.refId = 1;
                    d.value = 100;
                    d.type = Data.SearchType.none;
                    results.Add(d);
                    returnType = 2;


                }
                else
                {
                    // count becomes the order of the new fragment. A prior tally of 0 gives 1 and
                    // the text "(1 of 3)", and a tally of 2 gives 3 and "(Ready to assemble)".
                    count++;
                    // Candidate ids wrap within 1 to 3; -1 comes back when all ten tries hit ids
                    // already held.
                    int id = core.getRandomDataFragNotUsed(examId, randomNumber, 3);

                    foreach (DisplayDataMasterCollection.dataObjects dataObject in masterCollection.dataHighLevelList)
                    {
                        if (dataObject.examId == examId)
                        {
                            foreach (DataFragmentData frag in masterCollection.dataFragList)
                            {
                                if (frag.dataId == dataObject.dataId & frag.fragmentId == id)
                                {
                                    // Writes the order onto the master collection's fragment
                                    // object, which is the same object passed to addDataFrag, so
                                    // the save data sees the order too.
                                    frag.currentOrder = count;
                                    core.addDataFrag(dataObject, frag);

                                    d = new Data();
                                    d.headerTxt = dataObject.dataName;
                                    d.detailTxt = dataObject.dataText;

                                    if (count == 3)
                                    {
                                        d.detailTxt2 = "(Ready to assemble)";
                                        returnType = 3;
                                    }
                                    else
                                    {
                                        d.detailTxt2 = "(" + count.ToString() + " of 3)";
                                        returnType = 1;
                                    }
                                    d.refId = 1;
                                    d.value = dataObject.examId;
                                    d.type = Data.SearchType.frag;
                                    results.Add(d);

                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return returnType;
                
        }

        public class Data
        {
            public string headerTxt { get; set; }
            public string detailTxt { get; set; }
            public string detailTxt2 { get; set; }
            public int refId { get; set; }
            public int value { get; set; }
            public SearchType type { get; set; }

            public enum SearchType { data, frag, none }
        }
    }

}
