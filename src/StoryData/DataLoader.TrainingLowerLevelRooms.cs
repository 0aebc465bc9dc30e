/*
 * Sets up the scenery for several rooms, with one private method per room on the partial
 * DataLoader class. Each method first registers image clips under numeric ids with addClips and
 * places some of them with changeClipOffset or changeOrigin. It then appends one BGStateData entry
 * per id to the shared stateData list, which ties activity, display, examine and damage settings
 * to those clip ids. Every method except BGStorageRoomA_3 also empties the caller's cover list and
 * refills it with x ranges, each linked to a clip id or to -1. Within a method, the offset or
 * origin call for an id comes after the addClips call that registers that id.
 */
using System.Collections.Generic;
using System.Linq;
using GenericActionGameDisplay;

using Microsoft.Xna.Framework;

namespace StoryData
{
    partial class DataLoader
    {
        //private data
        private void OutSideCEO(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            int i=12;
            
            //Backgrounds
            addClips("Background", "CeoBuilding", "BaseRoomACompressed", 500, false, false, false, 0, 0, 0.1f);
            addClips("Background", "Office_FrontPlatform", "BaseRoomACompressed", 504, false, false, false, 0, 0, 0.57f);
            // The offset call names clip 504 by id, so it follows the addClips that registers 504.
            // The platform is placed at (0, 514), so its left edge lines up with x 0.
            changeClipOffset(504, new Vector2(0f, 514f));
            addClips("Background", "Office_RailingOnly", "BaseRoomA", 505, false, false, false, 0, 0, 0.35f);
            changeClipOffset(505, new Vector2(268f, 278f));
            // The crossing platform at (532, 320) and the door at (490, 226) share the trailing
            // value 0.38f. That is the same value as the mid platform in the lower-level rooms,
            // which sits at a nearby offset of (533, 268).
            addClips("Background", "Office_CorssingPlatform", "BaseRoomA", 507, false, false, false, 0, 0, 0.38f);
            changeClipOffset(507, new Vector2(532f, 320f));
            addClips("Background", "Office_Door", "BaseRoomA", 508, false, false, false, 0, 0, 0.38f);
            changeClipOffset(508, new Vector2(490f, 226f));
            
            //PendingDamageClips
            addClips("PendingDamage", "BackHit", "BaseRoomACompressed", 525, false, false, false, 0, 0, 0.0f);
            // The pending-damage clip is the only one here that gets an origin rather than an
            // offset. The origin (7, 4) is applied to id 525, which the base entry below names as
            // its defaultDamageTagClipId.
            changeOrigin(525, new Vector2(7f, 4f));
            

            //Initial state-data
            BGStateData temp;

            // A new BGStateData is created for every entry, so a flag set for one clip, such as
            // isDefaultDamageClip here, does not carry into the next. Fields that are not assigned
            // keep whatever BGStateData starts them with.
            temp = new BGStateData();
            temp.clipId = 500;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            // Clip 500 is the one entry marked isDefaultDamageClip. It names 525 as its damage tag
            // and lists its own id as damagedNextClipId, so the next clip recorded for it after
            // damage is 500 again.
            temp.isDefaultDamageClip = true;
            temp.defaultDamageTagClipId = 525;
            temp.damagedNextClipId = 500;
            stateData.Add(temp);

            temp = new BGStateData();
            // The platform, railing and crossing platform entries (504, 505, 507) set only the id,
            // the BGBasic type and isActive. Every other field is left at its starting value.
            temp.clipId = 504;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);
            
            temp = new BGStateData();
            temp.clipId = 505;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 507;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 508;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            // The door clip 508 is registered and positioned above, but its entry sets
            // isDisplayAble to false and gives it examineDataID 1. The door entries of the
            // training rooms use the same examine id.
            temp.isDisplayAble = false;
            temp.examineDataID = 1;
            stateData.Add(temp);

            //Covers
            coverDataList.Clear();
            // Each cover gets a fresh coverData for the same reason as the state entries: fields
            // set for one range must not leak into the next.
            CurrentDisplayManagers.coverData tempCoverData = new CurrentDisplayManagers.coverData();
            
            // The first range runs from 199 to 459 (260 wide) and links to id 517. The second runs
            // from 861 to 1054 (193 wide) and links to 509. These are the same ranges and ids that
            // LowerLevelA and LowerLevelB use.
            tempCoverData.xStart = 199f;
            tempCoverData.xEnd = 459f;
            tempCoverData.bgClipId = 517;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 861f;
            tempCoverData.xEnd = 1054f;
            tempCoverData.bgClipId = 509;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 200f;
            tempCoverData.xEnd = 950f;
            // A bgClipId of -1 links this cover to no clip. It is the only cover with
            // isRoomSettings set, and its span of 200 to 950 (750 wide) overlaps both narrower
            // ranges above.
            tempCoverData.bgClipId = -1;
            tempCoverData.isAvailable = true;
            tempCoverData.isRoomSettings = true;
            coverDataList.Add(tempCoverData);
            
        }


        /// <summary>
        /// Unlike the other room methods, this one takes no cover list and leaves covers untouched.
        /// It also registers no pending-damage clip and marks no entry as the default damage clip.
        /// </summary>
        private void BGStorageRoomA_3()
        {
           
            // The local i holds 12 and is read once below, as the examine id of clip 503.
            int i=12;

            //Background
            addClips("Background", "NesssaPoseStorageRoomA", "StorageRoomA", 500, false, false, false, 0, 0, 0.6f);
            // All five clips here share the third argument StorageRoomA and the trailing value
            // 0.6f, so they differ only in image and offset. Clip 500 is shifted to x 810 with y
            // 0.
            changeClipOffset(500, new Vector2(810f, 0f));
            
            addClips("Background", "StorageACabinetA", "StorageRoomA", 501, false, false, false, 0, 0, 0.6f);
            // The cabinets are placed at (805, 467) and (434, 429), the door at (521, 403) and the
            // tube at (144, 80). Each of the four gets an examine entry below.
            changeClipOffset(501, new Vector2(805f, 467f));

            addClips("Background", "StorageACabinetB", "StorageRoomA", 502, false, false, false, 0, 0, 0.6f);
            changeClipOffset(502, new Vector2(434f, 429f));

            addClips("Background", "StorageADoor", "StorageRoomA", 503, false, false, false, 0, 0, 0.6f);
            changeClipOffset(503, new Vector2(521f, 403f));

            addClips("Background", "StorageATube", "StorageRoomA", 504, false, false, false, 0, 0, 0.6f);
            changeClipOffset(504, new Vector2(144f, 80f));
            
            //Initial state-data

            BGStateData temp;

            temp = new BGStateData();
            temp.clipId = 500;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            // Clips 501 to 504 are all flagged isDisplayAble false and carry examine ids 103, 104,
            // 12 (taken from i) and 14 in that order. Clip 500 alone keeps the starting display
            // flag and has no examine id.
            temp = new BGStateData();
            temp.clipId = 501;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDisplayAble = false;
            temp.examineDataID = 103;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 502;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDisplayAble = false;
            temp.examineDataID = 104;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 503;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDisplayAble = false;
            // The examine id comes from the local i rather than a literal, so changing i changes
            // only this entry.
            temp.examineDataID = i;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 504;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDisplayAble = false;
            temp.examineDataID = 14;
            stateData.Add(temp);

            // This entry uses baseType BGVideo, the only entry in the file that is not BGBasic.
            // Its id 8 lies outside the 500 range that the addClips calls in this method use.
            temp = new BGStateData();
            temp.clipId = 8;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGVideo;
            temp.isActive = true;
            stateData.Add(temp);

           
        }

        /// <summary>
        /// Registers four background clips (500 to 503) and the pending-damage clip 525. It then
        /// adds their state entries, one narrow cover and the room-settings span.
        /// </summary>
        private void TrainRoomA(List<CurrentDisplayManagers.coverData> coverDataList)
        // from training room A
        {
            int i = 12;

            //Background
            addClips("Background", "TraingRoomABG", "TrainingRoomACompress", 500, false, false, false, 0, 0, 0.1f);
            
            // The glare clip gets no offset and the largest trailing value in this room, 0.591f,
            // just above the crate's 0.57f.
            addClips("Background", "TrainingRoomAGlare", "TrainingRoomACompress", 501, false, false, false, 0, 0, 0.591f);

            addClips("Background", "TraingRoomCrateA", "TrainingRoomACompress", 502, false, false, false, 0, 0, 0.57f);
            changeClipOffset(502, new Vector2(250f, 360f));

            // The door mask uses the third argument TrainingRoomA, while the other clips here,
            // including the pending-damage clip, use TrainingRoomACompress.
            addClips("Background", "TrainingDoorAMask", "TrainingRoomA", 503, false, false, false, 0, 0, 0.11f);
            changeClipOffset(503, new Vector2(513f, 179f));

            //PendingDamageClips
            addClips("PendingDamage", "BackHit", "TrainingRoomACompress", 525, false, false, false, 0, 0, 0.0f);
            changeOrigin(525, new Vector2(7f, 4f));

            //Initial state-data
            BGStateData temp;

            temp = new BGStateData();
            temp.clipId = 500;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            // This uses the same default damage setup as OutSideCEO: clip 500 tags damage with 525
            // and lists itself as the next clip.
            temp.isDefaultDamageClip = true;
            temp.defaultDamageTagClipId = 525;
            temp.damagedNextClipId = 500;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 501;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 502;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 503;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            // The door mask 503 is not displayable and carries examine id 1, matching the door
            // entry in OutSideCEO.
            temp.isDisplayAble = false;
            temp.examineDataID = 1;
            stateData.Add(temp);

            //Covers
            coverDataList.Clear();
            CurrentDisplayManagers.coverData tempCoverData = new CurrentDisplayManagers.coverData();

            // Here a single narrow range, 220 to 360 (140 wide) and linked to 517, comes before
            // the room-settings span. OutSideCEO and the lower-level rooms place two narrow ranges
            // there.
            tempCoverData.xStart = 220f;
            tempCoverData.xEnd = 360f;
            tempCoverData.bgClipId = 517;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 200f;
            tempCoverData.xEnd = 950f;
            tempCoverData.bgClipId = -1;
            tempCoverData.isAvailable = true;
            tempCoverData.isRoomSettings = true;
            coverDataList.Add(tempCoverData);

        }

        // from training room B
        private void TrainRoomB(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            // Repeats TrainRoomA's clips, state entries and covers unchanged. It then adds a cord
            // clip, two switch images and a spark clip, with state entries that lead from one
            // switch image to the other.
            int i = 12;

            //Background
            addClips("Background", "TraingRoomABG", "TrainingRoomACompress", 500, false, false, false, 0, 0, 0.1f);

            addClips("Background", "TrainingRoomAGlare", "TrainingRoomACompress", 501, false, false, false, 0, 0, 0.591f);

            addClips("Background", "TraingRoomCrateA", "TrainingRoomACompress", 502, false, false, false, 0, 0, 0.57f);
            changeClipOffset(502, new Vector2(250f, 360f));

            addClips("Background", "TrainingDoorAMask", "TrainingRoomA", 503, false, false, false, 0, 0, 0.11f);
            changeClipOffset(503, new Vector2(513f, 179f));

            //PendingDamageClips
            addClips("PendingDamage", "BackHit", "TrainingRoomACompress", 525, false, false, false, 0, 0, 0.0f);
            changeOrigin(525, new Vector2(7f, 4f));


            // for B
            addClips("Background", "TrainingPowerCord", "TrainingRoomA", 504, false, false, false, 0, 0, 0.12f);
            // The cord at (593, 268) uses the trailing value 0.12f, placing it between the door
            // mask's 0.11f and the switch images' 0.121f.
            changeClipOffset(504, new Vector2(593f, 268f));

            // The on and off images share the offset (914, 260), so whichever one is shown sits in
            // the same spot.
            addClips("Background", "TrainingPowerOn", "TrainingRoomA", 505, false, false, false, 0, 0, 0.121f);
            changeClipOffset(505, new Vector2(914f, 260f));

            addClips("Background", "TrainingPowerOff", "TrainingRoomA", 506, false, false, false, 0, 0, 0.121f);
            changeClipOffset(506, new Vector2(914f, 260f));

            // The spark clip is the only one in this method added with the fifth argument true and
            // a 15 as the ninth argument. It gets an origin of (43, 38) rather than an offset, and
            // no state entry below names id 530.
            addClips("Spark", "SparksTrainingA", "TrainingRoomACompress", 530, true, false, false, 0, 15, 0.122f);
            changeOrigin(530, new Vector2(43f, 38f));



            //Initial state-data
            BGStateData temp;

            temp = new BGStateData();
            temp.clipId = 500;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDefaultDamageClip = true;
            temp.defaultDamageTagClipId = 525;
            temp.damagedNextClipId = 500;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 501;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 502;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);
            
            temp = new BGStateData();
            temp.clipId = 504;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            // The cord entry names 525 as its damage tag. Unlike 500, it is not marked
            // isDefaultDamageClip and names no next clip.
            temp.defaultDamageTagClipId = 525;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 505;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.defaultDamageTagClipId = 525;
            // Clip 505 carries the variableAction string TrainingBPowerDown and names 506 as
            // damagedNextClipId. So the on image's damage entry points at the off image registered
            // at the same offset.
            temp.variableAction = "TrainingBPowerDown";
            temp.damagedNextClipId = 506;
            stateData.Add(temp);
            
            temp = new BGStateData();
            temp.clipId = 506;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            // Clip 506 is the only entry in the file that starts with isActive false. It names
            // itself as its next clip, so the chain ends here: 505 leads to 506, and 506 leads
            // back to 506.
            temp.isActive = false;
            temp.damagedNextClipId = 506;
            temp.defaultDamageTagClipId = 525;
            stateData.Add(temp);

            temp = new BGStateData();
            // The door entry is appended after the switch entries rather than in id order. Its
            // settings are the same as in TrainRoomA.
            temp.clipId = 503;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDisplayAble = false;
            temp.examineDataID = 1;
            stateData.Add(temp);

            //Covers
            coverDataList.Clear();
            CurrentDisplayManagers.coverData tempCoverData = new CurrentDisplayManagers.coverData();

            // The covers are the same as in TrainRoomA: 220 to 360 linked to 517, then the 200 to
            // 950 room-settings span.
            tempCoverData.xStart = 220f;
            tempCoverData.xEnd = 360f;
            tempCoverData.bgClipId = 517;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 200f;
            tempCoverData.xEnd = 950f;
            tempCoverData.bgClipId = -1;
            tempCoverData.isAvailable = true;
            tempCoverData.isRoomSettings = true;
            coverDataList.Add(tempCoverData);

        }

        // from training room C
        private void TrainRoomC(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            // Keeps the base, glare, door-mask and pending-damage clips of the other training
            // rooms but registers no crate clip. It reuses ids 504 to 506 for three other images,
            // each with its own examine id.
            int i = 12;

            //Background
            addClips("Background", "TraingRoomABG", "TrainingRoomACompress", 500, false, false, false, 0, 0, 0.1f);

            addClips("Background", "TrainingRoomAGlare", "TrainingRoomACompress", 501, false, false, false, 0, 0, 0.591f);


            addClips("Background", "TrainingDoorAMask", "TrainingRoomA", 503, false, false, false, 0, 0, 0.11f);
            changeClipOffset(503, new Vector2(513f, 179f));

            addClips("Background", "NilesDead", "TrainingRoomA", 504, false, false, false, 0, 0, 0.12f);
            // The three clips are placed at (869, 443), (653, 311) and (382, 308). They share the
            // trailing value 0.12f, the same value the cord has in TrainRoomB.
            changeClipOffset(504, new Vector2(869f, 443f));

            addClips("Background", "SoldierADead", "TrainingRoomA", 505, false, false, false, 0, 0, 0.12f);
            changeClipOffset(505, new Vector2(653f, 311f));

            addClips("Background", "SoldierBDead", "TrainingRoomA", 506, false, false, false, 0, 0, 0.12f);
            changeClipOffset(506, new Vector2(382f, 308f));

            //PendingDamageClips
            addClips("PendingDamage", "BackHit", "TrainingRoomACompress", 525, false, false, false, 0, 0, 0.0f);
            changeOrigin(525, new Vector2(7f, 4f));

          

            //Initial state-data
            BGStateData temp;

            temp = new BGStateData();
            temp.clipId = 500;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDefaultDamageClip = true;
            temp.defaultDamageTagClipId = 525;
            temp.damagedNextClipId = 500;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 501;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 502;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 504;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            // Unlike the door entry, entries 504, 505 and 506 keep the starting display flag while
            // carrying examine ids 107, 100 and 106. Each names 525 as its damage tag without
            // being the default damage clip.
            temp.examineDataID = 107;
            temp.defaultDamageTagClipId = 525;
            stateData.Add(temp);

           
            temp = new BGStateData();
            temp.clipId = 505;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.examineDataID = 100;
            temp.defaultDamageTagClipId = 525;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 506;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.examineDataID = 106;
            temp.defaultDamageTagClipId = 525;
            stateData.Add(temp);
            


            temp = new BGStateData();
            temp.clipId = 503;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDisplayAble = false;
            temp.examineDataID = 1;
            stateData.Add(temp);

            //Covers
            coverDataList.Clear();
            CurrentDisplayManagers.coverData tempCoverData = new CurrentDisplayManagers.coverData();

            // The covers are the same as in both other training rooms.
            tempCoverData.xStart = 220f;
            tempCoverData.xEnd = 360f;
            tempCoverData.bgClipId = 517;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 200f;
            tempCoverData.xEnd = 950f;
            tempCoverData.bgClipId = -1;
            tempCoverData.isAvailable = true;
            tempCoverData.isRoomSettings = true;
            coverDataList.Add(tempCoverData);

        }

        /// <summary>
        /// Registers nine clips (500 to 508) and two more under 517 and 509 that are added with the
        /// fifth argument true. Only 517 and 509 receive damage thresholds below, and the first two
        /// covers point to them.
        /// </summary>
        private void LowerLevelA(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            int i = 12;

            //Backgrounds
            addClips("Background", "LLBackGround", "LowerLevelsCompressed", 500, false, false, false, 0, 0, 0.1f);
            // The clips 501 and 503 get the trailing values 0.7f and 0.71f, the largest in the
            // file, against 0.1f for the base image 500.
            addClips("Background", "LLGlassEFG", "LowerLevelsCompressed", 501, false, false, false, 0, 0, 0.7f);
            changeClipOffset(501, new Vector2(0f, 409f));

            addClips("Background", "LLRodGlare", "LowerLevelsCompressed", 502, false, false, false, 0, 0, 0.31f);
            changeClipOffset(502, new Vector2(251f, 276f));

            addClips("Background", "LLWireFG", "LowerLevelsCompressed", 503, false, false, false, 0, 0, 0.71f);
            // Clip 503 follows with no offset call, while 504 is moved to (0, 366), so its left
            // edge lines up with x 0 as the platform does in OutSideCEO.
            addClips("Background", "LLPlatformFG", "LowerLevelsCompressed", 504, false, false, false, 0, 0, 0.57f);
            changeClipOffset(504, new Vector2(0f, 366f));

            addClips("Background", "LLRailing", "LowerLevels", 505, false, false, false, 0, 0, 0.35f);
            changeClipOffset(505, new Vector2(152f, 272f));

            addClips("Background", "LLSoldierPlatform", "LowerLevels", 506, false, false, false, 0, 0, 0.2f);

            addClips("Background", "LLMidPlatformA", "LowerLevels", 507, false, false, false, 0, 0, 0.38f);
            changeClipOffset(507, new Vector2(533f, 268f));

            addClips("Background", "LLDoorOnly", "LowerLevels", 508, false, false, false, 0, 0, 0.22f);
            // The door clip uses fractional offsets (496.3, 220.5), the only non-whole offsets in
            // the file.
            changeClipOffset(508, new Vector2(496.3f, 220.5f));
            
            //Glass BROKEN
            addClips("Background", "LLGlassLeft", "LowerLevelsCompressed", 517, true, false, false, 0, 0, 0.56f);
            // Clip 517 sits at x 204, 5 past the start of its cover at 199. Clip 509 at x 848 is
            // 13 short of its cover's start at 861.
            changeClipOffset(517, new Vector2(204f, 387f));

            addClips("Background", "LLGlassRight", "LowerLevelsCompressed", 509, true, false, false, 0, 0, 0.56f);
            changeClipOffset(509, new Vector2(848f, 376f));

            //PendingDamageClips
            addClips("PendingDamage", "LLBackHit", "LowerLevelsCompressed", 525, false, false, false, 0, 0, 0.0f);
            changeOrigin(525, new Vector2(7f, 4f));
            

            ////Initial state-data
            BGStateData temp;

            temp = new BGStateData();
            temp.clipId = 500;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDefaultDamageClip = true;
            temp.defaultDamageTagClipId = 525;
            temp.damagedNextClipId = 500;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 501;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 502;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 503;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 504;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 505;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 506;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 507;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 508;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            // The door entry carries examine id 1 but, unlike the training rooms' door entries,
            // leaves isDisplayAble at its starting value.
            temp.examineDataID = 1;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 517;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            // Both 517 and 509 get damageThreshHold 1000, damageAnimationId 2 and
            // hasDamageAnimation. Neither names a damage tag or a next clip, which sets them apart
            // from entry 500.
            temp.damageThreshHold = 1000;
            temp.damageAnimationId = 2;
            temp.hasDamageAnimation = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 509;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.damageThreshHold = 1000;
            temp.damageAnimationId = 2;
            temp.hasDamageAnimation = true;
            stateData.Add(temp);


            //Covers
            coverDataList.Clear();
            CurrentDisplayManagers.coverData tempCoverData = new CurrentDisplayManagers.coverData();

            // These covers are the same ranges and ids as in OutSideCEO: 199 to 459 linked to 517,
            // and 861 to 1054 linked to 509.
            tempCoverData.xStart = 199f;
            tempCoverData.xEnd = 459f;
            tempCoverData.bgClipId = 517;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 861f;
            tempCoverData.xEnd = 1054f;
            tempCoverData.bgClipId = 509;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 200f;
            tempCoverData.xEnd = 950f;
            // This is the room-settings span again: no linked clip (-1), running from 200 to 950.
            tempCoverData.bgClipId = -1;
            tempCoverData.isAvailable = true;
            tempCoverData.isRoomSettings = true;
            coverDataList.Add(tempCoverData);

        }

        // from lower levels B
        private void LowerLevelB(List<CurrentDisplayManagers.coverData> coverDataList)
        {
            // Matches LowerLevelA in every clip id, offset, trailing value, state entry and cover.
            // Only the base image (LLBackGroundB) and the image under id 506 (LLBPlatform) differ.
            int i = 12;

            //Backgrounds
            addClips("Background", "LLBackGroundB", "LowerLevelsCompressed", 500, false, false, false, 0, 0, 0.1f);
            addClips("Background", "LLGlassEFG", "LowerLevelsCompressed", 501, false, false, false, 0, 0, 0.7f);
            changeClipOffset(501, new Vector2(0f, 409f));

            addClips("Background", "LLRodGlare", "LowerLevelsCompressed", 502, false, false, false, 0, 0, 0.31f);
            changeClipOffset(502, new Vector2(251f, 276f));

            addClips("Background", "LLWireFG", "LowerLevelsCompressed", 503, false, false, false, 0, 0, 0.71f);
            addClips("Background", "LLPlatformFG", "LowerLevelsCompressed", 504, false, false, false, 0, 0, 0.57f);
            changeClipOffset(504, new Vector2(0f, 366f));

            addClips("Background", "LLRailing", "LowerLevels", 505, false, false, false, 0, 0, 0.35f);
            changeClipOffset(505, new Vector2(152f, 272f));

            // Clip 506 gets no changeClipOffset call in either lower-level room, unlike the clips
            // around it.
            addClips("Background", "LLBPlatform", "LowerLevels", 506, false, false, false, 0, 0, 0.2f);

            addClips("Background", "LLMidPlatformA", "LowerLevels", 507, false, false, false, 0, 0, 0.38f);
            changeClipOffset(507, new Vector2(533f, 268f));

            addClips("Background", "LLDoorOnly", "LowerLevels", 508, false, false, false, 0, 0, 0.22f);
            changeClipOffset(508, new Vector2(496.3f, 220.5f));
            
            //Glass BROKEN
            addClips("Background", "LLGlassLeft", "LowerLevelsCompressed", 517, true, false, false, 0, 0, 0.56f);
            // The two clips 517 and 509 keep the same offsets as in LowerLevelA, so the cover
            // ranges below line up with them in the same way.
            changeClipOffset(517, new Vector2(204f, 387f));

            addClips("Background", "LLGlassRight", "LowerLevelsCompressed", 509, true, false, false, 0, 0, 0.56f);
            changeClipOffset(509, new Vector2(848f, 376f));

            //PendingDamageClips
            addClips("PendingDamage", "LLBackHit", "LowerLevelsCompressed", 525, false, false, false, 0, 0, 0.0f);
            changeOrigin(525, new Vector2(7f, 4f));
            

            ////Initial state-data
            BGStateData temp;

            temp = new BGStateData();
            temp.clipId = 500;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.isDefaultDamageClip = true;
            temp.defaultDamageTagClipId = 525;
            temp.damagedNextClipId = 500;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 501;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 502;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 503;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 504;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 505;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 506;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 507;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 508;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.examineDataID = 1;
            temp.isActive = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 517;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            // These damage settings are the same as in LowerLevelA: threshold 1000 and animation
            // id 2, with no damage tag or next clip.
            temp.damageThreshHold = 1000;
            temp.damageAnimationId = 2;
            temp.hasDamageAnimation = true;
            stateData.Add(temp);

            temp = new BGStateData();
            temp.clipId = 509;
            temp.baseType = BackgroundDisplayManager.baseStateEnum.BGBasic;
            temp.isActive = true;
            temp.damageThreshHold = 1000;
            temp.damageAnimationId = 2;
            temp.hasDamageAnimation = true;
            stateData.Add(temp);


            //Covers
            coverDataList.Clear();
            CurrentDisplayManagers.coverData tempCoverData = new CurrentDisplayManagers.coverData();

            // The two narrow ranges, 199 to 459 and 861 to 1054, again link to 517 and 509.
            tempCoverData.xStart = 199f;
            tempCoverData.xEnd = 459f;
            tempCoverData.bgClipId = 517;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 861f;
            tempCoverData.xEnd = 1054f;
            tempCoverData.bgClipId = 509;
            tempCoverData.isAvailable = true;
            coverDataList.Add(tempCoverData);

            tempCoverData = new CurrentDisplayManagers.coverData();
            tempCoverData.xStart = 200f;
            tempCoverData.xEnd = 950f;
            // The final cover is the 200 to 950 room-settings span with no linked clip.
            tempCoverData.bgClipId = -1;
            tempCoverData.isAvailable = true;
            tempCoverData.isRoomSettings = true;
            coverDataList.Add(tempCoverData);

        }

    }
}
