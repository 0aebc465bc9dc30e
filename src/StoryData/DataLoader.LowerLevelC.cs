/*
 * Builds one background scene in three passes that are tied together by clip id. First it
 * registers the clips in the named asset groups and moves most of them with pixel offsets. Then it
 * appends one state entry for each displayed clip to the class's stateData list. Last, it rewrites
 * the caller's cover list. Each changeClipOffset call, changeOrigin call and BGStateData entry
 * refers to an id passed to addClips earlier, and the two glass cover spans point back at clips
 * 517 and 509.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using GenericActionGameDisplay;
using Microsoft.Xna.Framework.Input;
using GenericActionGameDisplay.Data;
using Microsoft.Xna.Framework;

namespace StoryData
{
    partial class DataLoader
    {
        #region Methods

        #region Initialization & Restart

        /// <summary>
        /// The list is changed in place through the reference the caller passed. Its old spans are
        /// cleared and three new ones are added, so afterwards it holds only this scene's spans.
        /// </summary>
        void LowerLevelC(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            //Backgrounds
            addClips("Background", "LLBackGround", "LowerLevelsCompressed", 
                500, false, false, false, 0, 0, .1f);
            //Arm BG Closer
            addClips("Background", "LLGlassEFG", "LowerLevelsCompressed",
                501, false, false, false, 0, 0, .7f);
            // Each offset call names the id of a clip added just above it. Clips with no offset
            // call here, such as 500, 503 and 506, keep whatever placement addClips gave them.
            changeClipOffset(501, new Vector2(0, 409));
            //Rod Closer
            addClips("Background", "LLRodGlare", "LowerLevelsCompressed",
                502, false, false, false, 0, 0, .31f);
            changeClipOffset(502, new Vector2(251, 276));
            //Broken Wires
            addClips("Background", "LLWireFG", "LowerLevelsCompressed",
                503, false, false, false, 0, 0, .71f);
            //Bridge Closer
            addClips("Background", "LLPlatformFG", "LowerLevelsCompressed",
                504, false, false, false, 0, 0, .57f);
            changeClipOffset(504, new Vector2(0, 366));
            //Left Railing
            addClips("Background", "LLRailing", "LowerLevels",
                505, false, false, false, 0, 0, .35f);
            changeClipOffset(505, new Vector2(152, 272));
            addClips("Background", "LLCPlatform", "LowerLevels",
                506, false, false, false, 0, 0, .2f);
            addClips("Background", "LLMidPlatformA", "LowerLevels",
                507, false, false, false, 0, 0, .38f);
            changeClipOffset(507, new Vector2(533, 268));
            //Door
            addClips("Background", "LLDoorOnly", "LowerLevels",
                508, false, false, false, 0, 0, .22f);
            changeClipOffset(508, new Vector2(496.3f, 220.5f));
            //Glass left
            addClips("Background", "LLGlassLeft", "LowerLevelsCompressed",
                517, true, false, false, 0, 0, .56f);
            // The two glass clips, 517 here and 509 below, are the only clips in this scene added
            // with true as the first flag. They are also the only ones given damage settings and
            // cover spans further down.
            changeClipOffset(517, new Vector2(204, 387));
            //Glass right
            addClips("Background", "LLGlassRight", "LowerLevelsCompressed",
                509, true, false, false, 0, 0, .56f);
            changeClipOffset(509, new Vector2(848, 376));
            //Vent Tube
            addClips("Background", "LLVentTube", "LowerLevelsCompressed",
                510, false, false, false, 0, 0, .121f);
            changeClipOffset(510, new Vector2(221, 308));
            //vent
            addClips("Background", "LLVent", "LowerLevels",
               511, false, false, false, 0, 0, .20123f);
            changeClipOffset(511, new Vector2(249, 252));
            // Clip 525 goes into the PendingDamage group with a zero last value and gets no state
            // entry of its own. Clip 500's entry reaches it through defaultDamageTagClipId.
            addClips("PendingDamage", "LLBackHit", "LowerLevelsCompressed",
                525, false, false, false, 0, 0, 0);
            // This is the only clip here that has its origin changed rather than its offset. The
            // state entry for 500, added next, names 525 as its damage tag and names 500 itself as
            // damagedNextClipId.
            changeOrigin(525, new Vector2(7, 4));
            //data
            stateData.Add(new BGStateData() { clipId = 500, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true, isDefaultDamageClip = true, defaultDamageTagClipId = 525, damagedNextClipId = 500 });
            stateData.Add(new BGStateData() { clipId = 501, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true });
            stateData.Add(new BGStateData() { clipId = 502, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true });
            stateData.Add(new BGStateData() { clipId = 503, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true });
            stateData.Add(new BGStateData() { clipId = 504, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true });
            stateData.Add(new BGStateData() { clipId = 505, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true });
            stateData.Add(new BGStateData() { clipId = 506, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true });
            stateData.Add(new BGStateData() { clipId = 507, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true });
            // Only 508 here and 511 below carry examine ids, 1 and 2 respectively.
            stateData.Add(new BGStateData() { clipId = 508, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true, examineDataID = 1});
            // Both glass entries share a damage threshold of 1000 and damage animation 2. They are
            // the clips that the two glass cover spans below refer to through bgClipId.
            stateData.Add(new BGStateData() { clipId = 517, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true, damageThreshHold = 1000, damageAnimationId = 2, hasDamageAnimation = true });
            stateData.Add(new BGStateData() { clipId = 509, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true, damageThreshHold = 1000, damageAnimationId = 2, hasDamageAnimation = true });
            stateData.Add(new BGStateData() { clipId = 510, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true });
            stateData.Add(new BGStateData() { clipId = 511, baseType = BackgroundDisplayManager.baseStateEnum.BGBasic, isActive = true, examineDataID = 2 });
            #region Cover

            //Cover Data
            coverDataList.Clear();
            //Left Glass
            CurrentDisplayManagers.coverData myCoverData = new CurrentDisplayManagers.coverData();
            // The left glass span runs from x 199 to 459 and is linked to clip 517.
            myCoverData.xStart = 199;
            myCoverData.xEnd = 459;
            myCoverData.bgClipId = 517;
            myCoverData.isAvailable = true;
            coverDataList.Add(myCoverData);
            //RightGlass
            myCoverData = new CurrentDisplayManagers.coverData();
            // The right glass span runs from x 861 to 1054 and is linked to clip 509.
            myCoverData.xStart = 861;
            myCoverData.xEnd = 1054;
            myCoverData.bgClipId = 509;
            myCoverData.isAvailable = true;
            coverDataList.Add(myCoverData);
            //notTubes
            myCoverData = new CurrentDisplayManagers.coverData();
            myCoverData.xStart = 200;
            myCoverData.xEnd = 950;
            // This span is linked to no clip, since -1 matches none of the ids added here, and it
            // is flagged as room settings. Because it runs from 200 to 950, it overlaps the left
            // glass span from 200 to 459 and the right one from 861 to 950.
            myCoverData.bgClipId = -1;
            myCoverData.isAvailable = true;
            myCoverData.isRoomSettings = true;
            coverDataList.Add(myCoverData);
            #endregion
            
        }

        #endregion
        #endregion
    }
}
