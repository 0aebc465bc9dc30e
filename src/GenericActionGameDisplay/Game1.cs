/*
 * Runs an XNA action game: the constructor and LoadContent set up graphics, group content
 * managers, particle systems, a menu component, fonts, XACT sound banks and the first story level.
 * Each Update finds a controller and profile, advances a string-keyed storage state machine, shows
 * pending error boxes, then dispatches on currentDM.gameMainState before playing queued sound
 * requests. Texture changes are driven by pendingTextureLibraryId: story loads set it, and
 * updateTextures unloads content managers that are no longer needed, loads the new textures and
 * builds frame rectangle lookups from sprite sheet text files. Draw renders popup text, UI text,
 * typed-out conversation text, the sprite display list with screen shake and the current video
 * frame in one front-to-back sprite batch. Many fields are shared between these steps, so their
 * order matters; for example state handlers set delayTextDraw to true and updateVideoLogic clears
 * it once a video has stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GenericActionGameDisplay.Data;
using Particles2DPipelineSample;
using System.Xml.Serialization;
using System.Xml;

namespace GenericActionGameDisplay {
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game {
        /// <summary>
        /// Story id that LoadContent passes to gameStory.loadStory to start the game.
        /// </summary>
        private const int firstLevel = 1000;

        #region Variables - System
        GraphicsDeviceManager graphics;

        SpriteBatch spriteBatch;
        const int NumStates = 3;// Stop, Play, Pause
        private DrawableGameComponentMenuSystem dgcMenuSystem;
        //Video Section
        Video myVideoFile = null;
        /// <summary>
        /// Main player for story videos, driven by updateVideoLogic and drawn by playVideo; the
        /// menu component gets its own separate player in Initialize.
        /// </summary>
        VideoPlayer videoPlayer = null;
        private Texture2D videoTexture = null;

        private SpriteFont myFont = null;
        private SpriteFont myFontHeader;
        private SpriteFont myFontCondensed;
        private SpriteFont myFontMono;

        /// <summary>
        /// Hero state that updateExploreState hands to heroDM.changeState.
        /// </summary>
        HeroDisplayManager.baseStateEnum test;
        /// <summary>
        /// Conversation text lines. Draw writes them in order and stops after the first line that
        /// is still animating, and isFinishedDrawing forces every unfinished line to complete. The
        /// same list is also handed to gameStory.initialize.
        /// </summary>
        List<DisplayText> mySpriteText = new List<DisplayText>();
        //Texture Data
        public GenericActionGameDisplay.Data.DisplayDataMasterCollection masterCollection = new GenericActionGameDisplay.Data.DisplayDataMasterCollection();
        /// <summary>
        /// Texture records shared by reference with dgcMenuSystem and currentDM. This class only
        /// adds entries; unloading a content group clears texture and textureLoaded on the record
        /// but leaves it in the list, so the record can be reloaded later.
        /// </summary>
        List<TextureData> myCurrentTextures = new List<TextureData>(25);
        /// <summary>
        /// -1 means no library has been applied yet. updateTextures acts only when
        /// pendingTextureLibraryId is not -1 and differs from this value, so requesting the current
        /// id again costs nothing.
        /// </summary>
        int currentTextureLibraryId = -1;
        int pendingTextureLibraryId = 0;
        /// <summary>
        /// Maps texture names to content manager names and decides which managers to drop and which
        /// textures to load when the library id changes.
        /// </summary>
        TextureLibrary textureLibrary = new TextureLibrary();
        //Content Managers
        private ContentManager lSoldiersCM;
        private ContentManager trainingCM;
        private ContentManager oppCM;
        private ContentManager upperCM;

        /// <summary>
        /// XACT objects created in LoadContent; the banks depend on this engine, and Update calls
        /// audioEngine.Update once per frame.
        /// </summary>
        private AudioEngine audioEngine;
        private WaveBank waveBank;
        private SoundBank soundBank;
        private WaveBank waveBankVoice;
        private SoundBank soundBankVoice;
        private WaveBank waveBankMusic;
        private SoundBank soundBankMusic;
        private AudioCategory defaultCategory;
        private AudioCategory musicCategory;
        private WaveBank waveBankStoryVoice;
        private SoundBank soundBankStoryVoice;

        /// <summary>
        /// True while a video started by updateVideoLogic is treated as active; it is cleared when
        /// the end of that video is handled or the player is reset.
        /// </summary>
        bool videoPlaying = false;
        Vector2 videoPosition = Vector2.Zero;
        float videoOrder = 0f;
        /// <summary>
        /// Set for repeatPlay videos; updateVideoLogic stops a looping video as soon as another one
        /// is queued, and restarts it when it stops on its own.
        /// </summary>
        bool videoIsLooping = false;
        bool isFirstVideoLoop = true;
        /// <summary>
        /// Set on every Play call; playVideo skips drawing on the first Draw afterwards and clears
        /// the flag.
        /// </summary>
        bool isFirstPlay = false;

        // Variables for our sprite.
        TextureData loadTexture = new TextureData();

        /// <summary>
        /// Scratch position Draw uses to place the shadow copy of each conversation line.
        /// </summary>
        Vector2 tempPosition = new Vector2(100, 50);
        private int frameRate = 0;
        private int frameCounter = 0;
        /// <summary>
        /// Accumulates ElapsedGameTime on every Update.
        /// </summary>
        TimeSpan elapsedTime = TimeSpan.Zero;

        //Particle Effect
        private ParticleSystem explosion;
        private ParticleSystem smoke;
        private ParticleSystem smokePlume;

        private Cue c;

        const float TimeBetweenExplosions = 2.0f;
        const float TimeBetweenSmokePlumePuffs = 0.5f;

        #endregion
        /// <summary>
        /// Story variables and inventory. resetBaseGameData replaces the instance; a checkpoint
        /// save copies its lists into coreData, and a checkpoint load copies them back.
        /// </summary>
        private Data.VariablesPerm myVariablesPerm = new Data.VariablesPerm();

        //First game specific information
        enum FireType { NA, Single, Burst };
        /// <summary>
        /// Chooses whether a trigger pull in updateActionState reports Single or Burst fire.
        /// </summary>
        private enum currentFireType { Single, Burst };
        private enum popUpTypeEnum { Message, Video, None };
        StateEffectParticles currentState = StateEffectParticles.Explosions;

        float timeTillExplosion = 0.0f;
        float timeTillPuff = 0.0f;

        /// <summary>
        /// Reset to NA at the start of each updateActionState call and set only while the right
        /// trigger fires.
        /// </summary>
        FireType fireType = FireType.NA;
        currentFireType currentFireTypeHero = currentFireType.Single;

        private int currentMouseClipId = 29;

        /// <summary>
        /// Story state. Its coreData, myBaseSaveData and pendingLoadLevel are what storageLocal
        /// reads from and writes to disk.
        /// </summary>
        private StoryData.GameStoryCollection gameStory = new StoryData.GameStoryCollection();

        /// <summary>
        /// Filled every frame by gamePadEvents once a profile has been found; the menu component
        /// reads the same instance.
        /// </summary>
        private GamePadControl myGamePad = new GamePadControl();

        /// <summary>
        /// Particle requests shared with currentDM. Update turns every entry into particles and
        /// then empties the list.
        /// </summary>
        private List<effectListData> effectList = new List<effectListData>();

        /// <summary>
        /// Set after the marketplace opens; while it is set, the Conversation state checks whether
        /// trial mode has ended and then loads story 1002.
        /// </summary>
        private bool gamePurchasedCheck = false;
        /// <summary>
        /// True while dgcMenuSystem owns the screen; the per-state dispatch in Update is skipped
        /// until the menu deactivates itself.
        /// </summary>
        private bool isStartMenu = false;

        Data.FileIO fileIO = new Data.FileIO();

        Data.DisplayDataClips currentClip = new Data.DisplayDataClips();
        DisplayDataGameVersion d = new DisplayDataGameVersion();
        Data.DisplayDataClips targetClip = new Data.DisplayDataClips();

        //enemy variables
        string popUpText = "";
        /// <summary>
        /// Origin from centerText for popUpText, so the text is centred on its draw point;
        /// drawPopupSprite draws only while popUpText is not empty.
        /// </summary>
        Vector2 popUpTextOrigin = Vector2.Zero;
        double popUpTextProgress = 0;
        TimeSpan popUpTextTime = TimeSpan.FromSeconds(2);
        popUpTypeEnum popUpType = popUpTypeEnum.None;
        /// <summary>
        /// Video id returned by gameStory.loadDeath when the hero dies and the story allows death;
        /// -1 otherwise.
        /// </summary>
        int deathVideoId = -1;

        /// <summary>
        /// The most recently fetched cue; startup, conversation and deferred sound code all reuse
        /// this field before calling Play.
        /// </summary>
        Cue engineSound = null;
        Cue engineSoundMusic = null;
        /// <summary>
        /// Tracked voice and SFX cues. Update reports the ones still playing to currentDM each
        /// frame, removes at most one stopped cue per frame, and checks this list to avoid starting
        /// a duplicate.
        /// </summary>
        private List<Cue> playingLoopQue = new List<Cue>();
        /// <summary>
        /// Per-request flag in the deferred sound loop that decides whether engineSound is played.
        /// </summary>
        bool playEngine = false;
        /// <summary>
        /// Out buffer for the music loop names that story loads return; addNewLoop ignores "NA".
        /// </summary>
        private string newLoop = "";

        private int debugCounter = 0;

        private bool doParticleOnce = true;
        private string totalMemory = "";
        private bool testVar = false;
        private List<string> debugText = new List<string>();

        /// <summary>
        /// Holds the display managers, sound manager and gameMainState that Update dispatches on.
        /// </summary>
        CurrentDisplayManagers currentDM = new CurrentDisplayManagers();
        Utilities myUtilities = new Utilities();
        /// <summary>
        /// Text that drawUISprite draws every frame before the sprite text list.
        /// </summary>
        CurrentDisplayManagers.spriteText memorySprite = new CurrentDisplayManagers.spriteText();

        #region Texture Methods
        /// <summary>
        /// Each call advances the startup step by one, 0→1 up to 4→5, and requests texture
        /// libraries 20 to 24 in turn. At step 5 or above no new id is requested, so the
        /// updateTextures call at the end does nothing.
        /// </summary>
        private void intialTextureBigLoad() {

            if (currentInitialLoad == 0) {
                pendingTextureLibraryId = 20; currentInitialLoad = 1;
            } else if (currentInitialLoad == 1) {
                pendingTextureLibraryId = 21; currentInitialLoad = 2;
            } else if (currentInitialLoad == 2) {
                pendingTextureLibraryId = 22; currentInitialLoad = 3;
            } else if (currentInitialLoad == 3) {
                pendingTextureLibraryId = 23; currentInitialLoad = 4;
            } else if (currentInitialLoad == 4) {
                pendingTextureLibraryId = 24; currentInitialLoad = 5;
            }
            updateTextures();
        }
        /// <summary>
        /// Returns each distinct content manager name that owns at least one loaded texture, using
        /// a linear scan to drop duplicates. Example: loaded textures mapped to "Base", "OPP",
        /// "Base" give ["Base", "OPP"].
        /// </summary>
        private List<string> getCurrentLoadTextures() {
            List<string> contentManagerList = new List<string>();
            bool currentCMAccounted = false;
            foreach (TextureData td in myCurrentTextures) {
                if (td.textureLoaded) {
                    currentCMAccounted = false;
                    foreach (string s in contentManagerList) {
                        if (s == textureLibrary.getContentManager(td.textureName)) {
                            currentCMAccounted = true;
                            break;
                        }
                    }
                    if (!currentCMAccounted) contentManagerList.Add(textureLibrary.getContentManager(td.textureName));
                }
            }
            return contentManagerList;
        }

        /// <summary>
        /// Switches to the pending library in a fixed order: find the managers to drop, clear their
        /// records, unload them, fetch the names to load, record the new id, then load each texture
        /// and build its rectangle lookup. Clearing the records before Unload means no TextureData
        /// keeps a disposed texture that Draw could select.
        /// </summary>
        private void updateTextures() {
            if (pendingTextureLibraryId != -1 && pendingTextureLibraryId != currentTextureLibraryId) {
                //first remove old texture mentions and load in new texture mentions.
                List<string> delete = new List<string>();
                // Receives the managers in use plus the target library and returns the names to
                // unload. "Base" has no case in the switch below, so the default Content manager
                // is never unloaded here.
                delete = textureLibrary.deleteByCMList(getCurrentLoadTextures(), pendingTextureLibraryId);

                //delete textures marked for delete from libraries and old data
                foreach (string d in delete) {
                    // Clearing texture and textureLoaded makes checkForValidTexture reject these
                    // records in Draw, and makes the load loop below reload them if the new
                    // library lists them again.
                    foreach (TextureData t in myCurrentTextures) {
                        if (d == textureLibrary.getContentManager(t.textureName)) {
                            t.textureLoaded = false;
                            t.texture = null;
                        }
                    }
                }

                //Dispose of content
                foreach (string d in delete) {
                    // Each group manager has its own cache, so one Unload frees exactly the
                    // textures loaded through it.
                    switch (d) {
                        case "LSoldiers": lSoldiersCM.Unload(); break;
                        case "Training": trainingCM.Unload(); break;
                        case "OPP": oppCM.Unload(); break;
                        case "UpperOPP": upperCM.Unload(); break;
                    }
                }

                //setup new textures like array and displaySpritePositions
                List<string> listOfTexturesToLoad = textureLibrary.addTextureList(this.currentTextureLibraryId, this.pendingTextureLibraryId);

                currentTextureLibraryId = pendingTextureLibraryId;

                //load all textures in list and sprite sheet info
                foreach (String texName in listOfTexturesToLoad) {
                    // Returns the shared record for this name, creating and registering one if
                    // needed; the fields set below change that shared record.
                    loadTexture = getTextureOrCreateOne(texName);
                    if (!loadTexture.textureLoaded) {
                        loadTexture.texture = getTextureFromCM(texName);
                        loadTexture.textureLoaded = true;
                        // DXT5 textures are flagged as compressed and never get the alpha array;
                        // every other format builds it once when the record asks for it.
                        if (loadTexture.texture.Format == SurfaceFormat.Dxt5) {
                            loadTexture.isCompressed = true;
                            loadTexture.shouldLoadArray = false;
                        } else {
                            if (!loadTexture.hasArrayBeenLoaded && loadTexture.shouldLoadArray) {
                                // Builds a width×height map in which a pixel counts as solid when
                                // its alpha is above 1; hasArrayBeenLoaded keeps this from running
                                // twice for the same record.
                                loadTexture.containsAlpha = TextureTo2DArrayBoolean(getTextureOrCreateOne(texName).texture);
                                loadTexture.hasArrayBeenLoaded = true;
                            }
                        }
                    }

                    // After each load, every loaded texture that spriteRDM has no data for gets
                    // its rectangle file parsed. The scratch dictionaries are recreated before
                    // each parse because loadRectangle and addNewSpriteSplitter add into these
                    // fields, and a repeated key would throw.
                    foreach (TextureData tempTD in myCurrentTextures) {
                        if (tempTD.textureLoaded) {
                            if (!spriteRDM.checkForTetxureData(tempTD.textureName)) {
                                spriteSourceRectanglesOld = new Dictionary<string, Rectangle>();
                                newSpriteRectableLookup = new Dictionary<string, Dictionary<int, Rectangle>>();
                                // Reads Content/SpriteSheetData/<name>.txt into
                                // spriteSourceRectanglesOld.
                                loadRectangle(tempTD.textureName);
                                //system uglifying old code.
                                addNewSpriteSplitter(spriteSourceRectanglesOld);
                                spriteRDM.addSpriteData(tempTD.textureName, newSpriteRectableLookup);
                            }
                        }
                    }
                    // Empties the scratch dictionaries so the next texture name starts with no
                    // leftover entries.
                    spriteSourceRectanglesOld = new Dictionary<string, Rectangle>();
                    newSpriteRectableLookup = new Dictionary<string, Dictionary<int, Rectangle>>();
                }
            }
        }

        /// <summary>
        /// Loads "Images/&lt;name&gt;" through the manager the library assigns; "Base" and any
        /// unknown manager name fall back to the default Content manager. Loading through the group
        /// manager is what lets updateTextures free a whole group with one Unload.
        /// </summary>
        private Texture2D getTextureFromCM(string textureName) {
            switch (textureLibrary.getContentManager(textureName)) {
                case "Base": return Content.Load<Texture2D>("Images/" + textureName);
                case "LSoldiers": return lSoldiersCM.Load<Texture2D>("Images/" + textureName);
                case "Training": return trainingCM.Load<Texture2D>("Images/" + textureName);
                case "OPP": return oppCM.Load<Texture2D>("Images/" + textureName);
                case "UpperOPP": return upperCM.Load<Texture2D>("Images/" + textureName);
            }
            return Content.Load<Texture2D>("Images/" + textureName);
        }

        /// <summary>
        /// Groups rectangle entries into frame dictionaries, in enumeration order. A key whose last
        /// five characters parse as a number adds frame number → rectangle under the key minus its
        /// last six characters; other keys become a single frame 0 under the full key. Example:
        /// "Run_00000", "Run_00001", "Idle" give "Run" {0, 1} and "Idle" {0}. Frames of one base
        /// name must come one after another, because a base name that shows up again is added a
        /// second time and Dictionary.Add throws.
        /// </summary>
        private void addNewSpriteSplitter(Dictionary<string, Rectangle> d) {
            string nameStart = "";
            int newNumber = 0;
            Dictionary<int, Rectangle> addDict = new Dictionary<int, Rectangle>();
            bool isPrevNumber = false;

            foreach (KeyValuePair<string, Rectangle> pair in d) {
                if (isNumber(pair.Key, out newNumber)) {
                    // A different base name closes the previous numbered run (stored only if that
                    // run was numbered) and starts a new frame dictionary.
                    if (nameStart != pair.Key.Substring(0, pair.Key.Length - 6)) {
                        if (isPrevNumber) newSpriteRectableLookup.Add(nameStart, addDict);
                        addDict = new Dictionary<int, Rectangle>();
                    }

                    isPrevNumber = true;
                    nameStart = pair.Key.Substring(0, pair.Key.Length - 6);
                    addDict.Add(newNumber, pair.Value);
                } else {
                    // A plain key right after a numbered run stores that run before the plain key
                    // gets its own one-frame entry.
                    if (nameStart != pair.Key && isPrevNumber) newSpriteRectableLookup.Add(nameStart, addDict);
                    addDict = new Dictionary<int, Rectangle>();
                    isPrevNumber = false;
                    nameStart = pair.Key;
                    addDict.Add(0, pair.Value);
                    newSpriteRectableLookup.Add(pair.Key, addDict);
                }
            }
            // Stores the last numbered run, which no later key would close.
            if (isPrevNumber) newSpriteRectableLookup.Add(nameStart, addDict);
        }

        /// <summary>
        /// Keys need more than six characters; the last five are parsed with int.TryParse. Example:
        /// "Run_00012" gives true and 12, while "Idle" gives false with newNumber -1. A longer key
        /// whose tail is not numeric gives false, and TryParse sets newNumber to 0.
        /// </summary>
        private bool isNumber(string v, out int newNumber) {
            newNumber = -1;
            if (v.Length > 6) {
                try {
                    return int.TryParse(v.Substring(v.Length - 5), out newNumber);
                } catch {
                    return false;
                }
            } else return false;
        }

        /// <summary>
        /// Linear search by name. When no record matches, it creates an unloaded record, registers
        /// it in myCurrentTextures and returns it, so later callers share the same object. The two
        /// names listed below never build an alpha array; every other name does.
        /// </summary>
        private TextureData getTextureOrCreateOne(string name) {
            foreach (TextureData td in myCurrentTextures) {
                if (td.textureName == name) {
                    return td;
                }
            }
            TextureData newTexture = new TextureData();
            newTexture.textureName = name;
            newTexture.textureLoaded = false;
            newTexture.hasArrayBeenLoaded = false;
            switch (name) {
                case "UI": newTexture.shouldLoadArray = false; break;
                case "NessaUniformClose": newTexture.shouldLoadArray = false; break;
                default: newTexture.shouldLoadArray = true; break;
            }
            myCurrentTextures.Add(newTexture);
            return newTexture;

        }
        /// <summary>
        /// Copies the pixels into an [x, y] array. GetData returns them row-major, so (x, y) sits
        /// at x + y·Width; x % Width is just x because x &lt; Width. Example: in a 4-pixel-wide
        /// texture, pixel (1, 2) is index 9.
        /// </summary>
        private Color[,] TextureTo2DArray(Texture2D texture) {
            Color[] colors1D = new Color[texture.Width * texture.Height];
            texture.GetData(colors1D);

            Color[,] colors2D = new Color[texture.Width, texture.Height];
            for (int x = 0; x < texture.Width; x++) {
                for (int y = 0; y < texture.Height; y++) {
                    colors2D[x, y] = colors1D[x % texture.Width + y * texture.Width];
                }
            }
            return colors2D;
        }

        /// <summary>
        /// Same row-major mapping as TextureTo2DArray, keeping only opacity: alpha 0 or 1 gives
        /// false, and 2 to 255 gives true.
        /// </summary>
        private bool[,] TextureTo2DArrayBoolean(Texture2D texture) {
            Color[] colors1D = new Color[texture.Width * texture.Height];
            texture.GetData(colors1D);

            bool[,] colors2D = new bool[texture.Width, texture.Height];
            for (int x = 0; x < texture.Width; x++) {
                for (int y = 0; y < texture.Height; y++) {
                    if (colors1D[x % texture.Width + y * texture.Width].A > 1) colors2D[x, y] = true; else colors2D[x, y] = false;
                }
            }
            return colors2D;
        }

        /// <summary>
        /// Adds the record only when no record with the same name is already in the list.
        /// </summary>
        private void addUniqueTexture(TextureData myTexture) {
            bool alreadyAdded = false;
            foreach (TextureData td in myCurrentTextures) {
                if (td.textureName == myTexture.textureName) {
                    alreadyAdded = true;
                    break;
                }
            }
            if (!alreadyAdded) myCurrentTextures.Add(myTexture);
        }
        #endregion



        #region Audio Methods
        /// <summary>
        /// Queues a tracked Music request on soundEM; Update's deferred sound loop later fetches
        /// the cue from the music bank and plays it. The name "NA" means no loop was requested.
        /// </summary>
        private void addNewLoop(String loopName) {
            if (loopName != "NA") {
                currentDM.soundEM.addSFX(loopName, SoundEffectsManager.soundData.soundEffectType.Music, true);
            }

        }

        #endregion


        /// <summary>
        /// Sets a 1280×720 back buffer, creates the group content managers, and registers the
        /// particle systems, the menu component and the gamer services component, so the framework
        /// updates and draws them along with the game. The explosion draws with the additive order
        /// and both smoke systems with the alpha-blend order.
        /// </summary>
        public Game1() {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            graphics.PreferredBackBufferWidth = 1280;  // set this value to the desired width of your window
            graphics.PreferredBackBufferHeight = 720;   // set this value to the desired height of your window

            // All four group managers share the Content root but keep separate caches, so
            // updateTextures can unload each one on its own.
            lSoldiersCM = new ContentManager(this.Services, "Content");
            trainingCM = new ContentManager(this.Services, "Content");
            oppCM = new ContentManager(this.Services, "Content");
            upperCM = new ContentManager(this.Services, "Content");

            //First create a new particle system class aand initialize it.
            //create an explosion class
            videoPlayer = new VideoPlayer();
            // Each ParticleSystem takes the name of the settings asset it loads; DrawOrder places
            // additive effects relative to alpha-blended ones.
            explosion = new ParticleSystem(this, "ExplosionSettings");
            explosion.DrawOrder = ParticleSystem.AdditiveDrawOrder;
            Components.Add(explosion);
            //create a smoke class
            smoke = new ParticleSystem(this, "ExplosionSmokeSettings");
            smoke.DrawOrder = ParticleSystem.AlphaBlendDrawOrder;
            Components.Add(smoke);

            smokePlume = new ParticleSystem(this, "SmokePlumeSettings");
            smokePlume.DrawOrder = ParticleSystem.AlphaBlendDrawOrder;
            Components.Add(smokePlume);

            // The menu is a drawable component, so it updates and draws itself; Game1 only
            // switches it on and off through isActive and reads back its results.
            dgcMenuSystem = new DrawableGameComponentMenuSystem(this);
            Components.Add(dgcMenuSystem);

            //game services
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calculating initial positions
        /// will be done inside LoadContent.
        /// </summary>
        protected override void Initialize() {

            // The menu shares these objects by reference. They are assigned before
            // base.Initialize, which initializes the components and then calls LoadContent.
            dgcMenuSystem.myGamePad = myGamePad;
            dgcMenuSystem.spriteRDM = spriteRDM;
            dgcMenuSystem.myCurrentTextures = myCurrentTextures;
            // Whenever gameStory.coreData is replaced later (checkpoint load, resetBaseGameData),
            // this reference is assigned again, because the menu would otherwise keep the old
            // object.
            dgcMenuSystem.coreSaveData = gameStory.coreData;
            dgcMenuSystem.soundEM = currentDM.soundEM;
            // A separate player, so phone-menu videos do not disturb the story video player.
            dgcMenuSystem.videoPlayer = new VideoPlayer();
            this.IsMouseVisible = true;
            base.Initialize();
        }


        /// <summary>
        /// Loads fonts, audio banks and the first story level.
        /// </summary>
        protected override void LoadContent() {
            RectangleCustom myRectCustom = new RectangleCustom();
            myRectCustom.addRectCustom(new Point(0, 0), new Point(10, 200), new Point(200, 10), new Point(300, 210));
            bool isInside = myRectCustom.isInsideRectangle(new Point(0, 190));
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // load our sprite font
            myFont = Content.Load<SpriteFont>("SpriteFont1");
            myFontHeader = Content.Load<SpriteFont>("SpriteFont2");
            myFontCondensed = Content.Load<SpriteFont>("SpriteFont3");
            myFontMono = Content.Load<SpriteFont>("SpriteFont4");

            // Fonts are loaded here and handed to the menu and to currentDM for word wrapping.
            dgcMenuSystem.myFont = myFont;
            dgcMenuSystem.myFontCondensed = this.myFontCondensed;
            dgcMenuSystem.myFontHeader = this.myFontHeader;
            dgcMenuSystem.myFontMono = this.myFontMono;
            currentDM.myFontWrap = this.myFontCondensed;
            //Audio
            this.audioEngine = new AudioEngine(@"Content\Audio\SampleAudio.xgs");
            this.waveBank = new WaveBank(this.audioEngine, @"Content\Audio\Wave BankSFX.xwb");
            this.soundBank = new SoundBank(this.audioEngine, @"Content\Audio\Sound BankSFX.xsb");

            this.waveBankVoice = new WaveBank(this.audioEngine, @"Content\Audio\VoiceWaveBank.xwb");
            this.soundBankVoice = new SoundBank(this.audioEngine, @"Content\Audio\Sound Bank Voice.xsb");

            this.waveBankStoryVoice = new WaveBank(this.audioEngine, @"Content\Audio\Wave BankVoiceStory.xwb");
            this.soundBankStoryVoice = new SoundBank(this.audioEngine, @"Content\Audio\Sound Bank VoiceStory.xsb");

            this.soundBankMusic = new SoundBank(this.audioEngine, @"Content\Audio\Sound Bank Loop.xsb");
            this.waveBankMusic = new WaveBank(this.audioEngine, @"Content\Audio\LoopWaveBank.xwb");

            // Lets the engine process the newly created banks before cues are requested below.
            this.audioEngine.Update();

            // Plays one startup cue, then engineSound is replaced by the silent-named "Blank"
            // story voice cue.
            engineSound = soundBank.GetCue("sci-fi-laser-cannonAdj");
            engineSound.Play();

            currentDM.effectList = this.effectList;
            currentDM.myCurrentTextures = myCurrentTextures;

            engineSound = soundBankStoryVoice.GetCue("Blank");
            engineSound.Play();

            // currentDM is started and given its references before gameStory.initialize, which
            // reads currentDM.backgroundDM.stateData and the enemy wave list.
            currentDM.start();
            currentDM.addReferences(this.masterCollection, gameStory);
            currentDM.currentTarget = new Vector2(640, 360);

            // Builds the search data that gameStory.initialize and the story load rely on.
            masterCollection.addDataFragmentDataForSearches();
            gameStory.initialize(masterCollection, currentDM.backgroundDM.stateData, currentDM.enemyAISampleA.enemyWaveList, mySpriteText, this.myFont);
            gameStory.addStoryData();
            string newMusicLoop = "";
            // Conversation text stays hidden until updateVideoLogic finds a video stopped.
            delayTextDraw = true;
            // The returned library id takes effect the next time updateTextures runs; the loop
            // name goes to addNewLoop.
            pendingTextureLibraryId = gameStory.loadStory(firstLevel, currentDM, myVariablesPerm, out newMusicLoop);
            addNewLoop(newMusicLoop);

            // Starting hit points are set after the story load.
            currentDM.heroDM.hp = 500;
        }


        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// game-specific content.
        /// </summary>
        protected override void UnloadContent() {
        }

   



        /// <summary>
        /// Startup step counter: 0 to 5 are advanced by intialTextureBigLoad, and 6 means the
        /// startup videos are done.
        /// </summary>
        int currentInitialLoad = 0;
        int i = 0;

        /// <summary>
        /// Error codes used by currentErrorDisplay and updateError: 1 no device, 2 save failure, 3
        /// settings unreadable, 4 controller disconnected, 5 saves disabled, 6 not signed in, 7
        /// sign-in request, 8 profile signed out, 10 quit prompt, 11 trial checkpoint, 12 purchase,
        /// 13 checkpoint missing or unreadable.
        /// </summary>
        int currentError = 0; //0 = No Error
        bool disableSaves = false;
        /// <summary>
        /// Storage state: "F" opens the device selector, "WaitingToClose" waits for it, then
        /// "InitialLoad", "CreateFirstTime", "LOADCHECKPOINT", "SAVEGAME" and "SAVEGAMEDATA"; "X"
        /// means idle. The starting value "L" matches no branch, so nothing happens until
        /// gamePadEvents sets "F".
        /// </summary>
        string loadType = "L";
        bool isStarting = true;

        /// <summary>
        /// Discovery flags: gamePadEvents sets foundPlayer, then foundProfile and getStorage, then
        /// foundStorage, one stage per frame.
        /// </summary>
        bool foundPlayer = false;
        bool foundProfile = false;
        bool foundStorage = false;
        bool showSaveText = false;
        /// <summary>
        /// Set once a storage device has been chosen; Update then sets mainMenu.
        /// </summary>
        bool gameStarted = false;
        bool isStorageOperationPending = false;
        bool lookForPlayer = false;
        bool getStorage = false;
        bool loadStartMenu = false;
        bool mainMenu = false;

        /// <summary>
        /// Controller index chosen in gamePadEvents; used for input, message boxes, the device
        /// selector and the signed-in gamer lookup.
        /// </summary>
        private PlayerIndex myPlayer;
        private Microsoft.Xna.Framework.Storage.StorageDevice storageDevice;
        /// <summary>
        /// Pending device-selector result that the "WaitingToClose" state polls.
        /// </summary>
        private IAsyncResult result;

        /// <summary>
        /// Performs one storage step per Update. "F" opens the selector, "WaitingToClose" keeps the
        /// chosen device, "InitialLoad" reads saveList.sav (or moves to "CreateFirstTime" when it
        /// is missing), "LOADCHECKPOINT" reads savedata&lt;level&gt;.sav, and "SAVEGAME" writes the
        /// list and hands over to "SAVEGAMEDATA", which writes the checkpoint file. Finished steps
        /// return to "X", and failures set currentError. Each container open blocks on its wait
        /// handle.
        /// </summary>
        private void storageLocal() {
            // Idle; nothing to do until another method sets a new state.
            if (loadType == "X") return;

            if (loadType == "F") {//Force the user to chose a StorageDevice
                try {
                    // The selector cannot open while the Guide is visible, so the state stays "F"
                    // and is retried next frame; exceptions are swallowed and retried the same
                    // way.
                    if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible) {
                        this.result = Microsoft.Xna.Framework.Storage.StorageDevice.BeginShowSelector(
                            myPlayer, null, null);
                        loadType = "WaitingToClose";
                    }
                } catch {
                }
            } else if (loadType == "WaitingToClose") {
                try {
                    // Waits until the selector has finished and the Guide is closed before keeping
                    // the device and moving on to the initial load.
                    if (this.result.IsCompleted && !Microsoft.Xna.Framework.GamerServices.Guide.IsVisible) {
                        loadType = "InitialLoad";
                        this.storageDevice = Microsoft.Xna.Framework.Storage.StorageDevice.EndShowSelector(result);
                        gameStarted = true;
                    }
                } catch {

                }
            } else if (loadType == "InitialLoad" && !Microsoft.Xna.Framework.GamerServices.Guide.IsVisible) {
                // Becomes true once the container has opened. A failure before that point is
                // reported as error 1 (no usable device); a failure after it is reported as error
                // 3, whose handler then recreates the save list.
                bool hitErrorIsContainerFinding = false;
                try {
                    IAsyncResult result = this.storageDevice.BeginOpenContainer("ColoniesData", null, null);
                    // Blocks the game thread until the container is open.
                    result.AsyncWaitHandle.WaitOne();
                    using Microsoft.Xna.Framework.Storage.StorageContainer container = this.storageDevice.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();
                    hitErrorIsContainerFinding = true;
                    //Check to see if save file exsists, if not create one do not attempt and read the data in the file
                    string filename = "saveList.sav";
                    // With no save list yet, the next frame writes one from the current
                    // myBaseSaveData.
                    if (!container.FileExists(filename)) {
                        container.Dispose();
                        loadType = "CreateFirstTime";
                        return;
                    }
                    using System.IO.Stream stream = container.OpenFile(filename,System.IO.FileMode.Open);
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(BaseSaveDataElement));
                    // The deserialized object replaces myBaseSaveData completely; canSaveData is
                    // turned on only after a successful read.
                    gameStory.myBaseSaveData = (BaseSaveDataElement)x.Deserialize(stream);
                    stream.Close();
                    container.Dispose();
                    gameStory.canSaveData = true;
                    loadType = "X";
                } catch {
                    loadType = "X";

                    

                    if (!hitErrorIsContainerFinding) {
                        currentError = 1;
                    } else currentError = 3;
                }
            } else if (loadType == "LOADCHECKPOINT" && !gameStory.isTrialMode) {
                // Same pattern as the initial load: failing to open the container gives error 1,
                // and failing after that gives error 13, which ends in exit.
                bool hitErrorIsContainerFinding = false;
                try {
                    IAsyncResult result = this.storageDevice.BeginOpenContainer("ColoniesData", null, null);
                    result.AsyncWaitHandle.WaitOne();
                    using Microsoft.Xna.Framework.Storage.StorageContainer container = this.storageDevice.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();
                    hitErrorIsContainerFinding = true;
                    // Example: pendingLoadLevel 3 reads "savedata3.sav", the same name
                    // SAVEGAMEDATA writes when lastSavedId is 3.
                    string filename = "savedata" + gameStory.pendingLoadLevel.ToString() + ".sav";
                    if (!container.FileExists(filename)) {
                        container.Dispose();
                        currentError = 13;
                        loadType = "X";
                        return;
                    }
                    using System.IO.Stream stream = container.OpenFile(filename, System.IO.FileMode.Open);
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(StoryData.CoreSaveData));
                    // Replaces coreData. The LoadGame state later copies its variable and
                    // inventory lists into myVariablesPerm.
                    gameStory.coreData = (StoryData.CoreSaveData)x.Deserialize(stream);
                    stream.Close();
                    container.Dispose();
                    gameStory.canSaveData = true;
                    loadType = "X";
                    // Setting pendingLoadLevel to -1 is the signal that lets the LoadGame state
                    // start its delay and load the saved story.
                    gameStory.pendingLoadLevel = -1;
                } catch {
                    loadType = "X";
                    if (!hitErrorIsContainerFinding) {
                        currentError = 1;
                    } else currentError = 13;
                }
            } else if (loadType == "LOADCHECKPOINT" && gameStory.isTrialMode) {
                // loadType stays "LOADCHECKPOINT" here, so this branch runs every frame until
                // updateError changes the state.
                currentError = 11;
            } else if (loadType == "CreateFirstTime") {
                // Overwrites the save list with the current myBaseSaveData; any failure is
                // reported as error 2.
                try {
                    IAsyncResult result = this.storageDevice.BeginOpenContainer("ColoniesData", null, null);
                    result.AsyncWaitHandle.WaitOne();
                    using Microsoft.Xna.Framework.Storage.StorageContainer container = this.storageDevice.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    //Setup the Save on Disk
                    string filename = "saveList.sav";
                    // Deleting first means CreateFile starts from an empty file rather than
                    // writing over old bytes.
                    if (container.FileExists(filename)) container.DeleteFile(filename);
                    using System.IO.Stream stream = container.CreateFile(filename);
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(BaseSaveDataElement));
                    x.Serialize(stream, gameStory.myBaseSaveData);
                    stream.Close();
                    container.Dispose();
                    loadType = "X";
                } catch {
                    loadType = "X";
                    currentError = 2;
                }

            } else if (loadType == "SAVEGAME" && gameStory.myBaseSaveData.lastSavedId != -1) {
                // Saving takes two frames: this step writes the list and hands over to
                // SAVEGAMEDATA for the checkpoint file. Both steps run only when lastSavedId is
                // not -1; otherwise loadType stays as it is and nothing is written.
                try {
                    IAsyncResult result = this.storageDevice.BeginOpenContainer("ColoniesData", null, null);
                    result.AsyncWaitHandle.WaitOne();
                    using Microsoft.Xna.Framework.Storage.StorageContainer container = this.storageDevice.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    //Setup the Save on Disk
                    string filename = "saveList.sav";
                    if (container.FileExists(filename)) container.DeleteFile(filename);
                    using System.IO.Stream stream = container.CreateFile(filename);
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(BaseSaveDataElement));
                    x.Serialize(stream, gameStory.myBaseSaveData);
                    stream.Close();
                    container.Dispose();

                    //save the game data next
                    loadType = "SAVEGAMEDATA";
                    // Cleared during the save and set again only after the checkpoint file has
                    // been written.
                    showSaveText = false;

                } catch {
                    loadType = "X";
                    currentError = 2;
                }

            } else if (loadType == "SAVEGAMEDATA" && gameStory.myBaseSaveData.lastSavedId != -1) {
                try {
                    IAsyncResult result = this.storageDevice.BeginOpenContainer("ColoniesData", null, null);
                    result.AsyncWaitHandle.WaitOne();
                    using Microsoft.Xna.Framework.Storage.StorageContainer container = this.storageDevice.EndOpenContainer(result);
                    result.AsyncWaitHandle.Close();

                    //Setup the Save on Disk
                    string filename = "savedata" + gameStory.myBaseSaveData.lastSavedId.ToString() + ".sav";
                    if (container.FileExists(filename)) container.DeleteFile(filename);
                    using System.IO.Stream stream = container.CreateFile(filename);
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(StoryData.CoreSaveData));
                    x.Serialize(stream, gameStory.coreData);
                    stream.Close();
                    container.Dispose();
                    loadType = "X";
                    showSaveText = true;
                } catch {
                    loadType = "X";
                    currentError = 2;
                }
            }
        }


        /// <summary>
        /// Called every frame. When currentError is set and the Guide is not visible, it stops
        /// vibration and opens the box for that code, with updateError as the callback; the visible
        /// Guide keeps the box from being reopened while it is up. Codes 7 and 12 act directly and
        /// reset currentError. Exceptions are swallowed, so a box that fails to open is tried again
        /// next frame.
        /// </summary>
        private void currentErrorDisplay() {
            try {
                if (currentError != 0 && !Microsoft.Xna.Framework.GamerServices.Guide.IsVisible) {
                    currentDM.heroDM.heroStatus.vibrateA = 0;
                    currentDM.heroDM.heroStatus.vibrateB = 0;

                    if (currentError == 1) {
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "No Storage Device Selected",
                            "You did not select a device.  Without a device, you will not be able to play this game.",
                            new[] { "Yes. Select new device.", "Exit Game" }, 0,
                            Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);
                    } else if (currentError == 2) {
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "Problem Saving Game",
                            "Do not remove storage device while playing game.  You will also get this error if your device is full.",
                            new[] { "Yes. Select new device.", "Exit Game" }, 0,
                            Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);

                    } else if (currentError == 3) {
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "Loading Settings Error",
                            "Sorry - an error occured loading your settings.  Default settings will be used and previous data has been lost.",
                            new[] { "OK" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);

                    } else if (currentError == 4) {
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "Controller Disconnected",
                            "Please reconnect your controller to continue the game.",
                            new[] { "OK" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);

                    } else if (currentError == 5) {
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "Warning - Not Saving Game",
                            "Saving has been disabled during this game session.  Please quit and restart to allow saves.",
                            new[] { "OK" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);
                    } else if (currentError == 6) {
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "Warning - User is not signed in.",
                            "Sorry - Game needs a valid profile to save games.",
                            new[] { "Sign In", "Exit Game" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);
                    } else if (currentError == 7) {
                        //attempt to sign in the required player
                        Microsoft.Xna.Framework.GamerServices.Guide.ShowSignIn(1, false);
                        // Reset straight after asking for sign-in; updateError already cleared
                        // foundPlayer, so gamePadEvents searches for a player and profile again.
                        currentError = 0;
                    } else if (currentError == 8) {
                        //user is not signed in avalaible to be used
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "Warning - Active user has logged off.",
                            "Sorry - I will now exit the current game.",
                            new[] { "Exit Game" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);
                    } else if (currentError == 10) {
                        //Ask before quitting the game
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "Game Options",
                            "Are you sure you want to quit?  (Your data is only saved at checkpoints.)",
                            new[] { "Keep Playing", "Quit Current Game" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);

                    } else if (currentError == 11) {
                        //Checkpoint loading is not available in trial mode.
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                            "Game Options - Trial Mode",
                            "Thank you for supporting us and our game.",
                            new[] { "Purchase Game", "Return to Game" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);

                    } else if (currentError == 12) {
                        //Purchase Game - Chosen from above options
                        var signedInGamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[myPlayer];
                        // Opens the marketplace only for profiles that are allowed to buy; others
                        // get a box whose answer updateError ignores, because currentError is
                        // already 0.
                        if (signedInGamer.Privileges.AllowPurchaseContent) {
                            Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(myPlayer);
                            // Makes the Conversation state re-check trial mode once the player is
                            // back.
                            gamePurchasedCheck = true;
                        } else {
                            //Account is not capable of make purchases.
                            Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                              "Profile Limitation",
                              "Sorry - This profile does not have the ability to make purchases.",
                              new[] { "OK" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);

                        }
                        // Cleared in both cases, so the purchase flow runs once per request.
                        currentError = 0;

                    } else if (currentError == 13) {
                        //Can't find save data or can't load save data. Exit the game.
                        Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(myPlayer,
                                "Error Loading or Finding Saved Data",
                                "Sorry - I will now exit the game.  If you receive this error again, you may need to manually delete your save data.  (This is not the same as your game data - it will be called ColoniesData).",
                                new[] { "Exit Game" }, 0, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.None, updateError, null);

                    }
                }
            } catch {

            }
        }

        /// <summary>
        /// Callback for the boxes above. Button 0 is the first option listed. Errors 1 and 2
        /// restart device selection or exit, 3 recreates the save list, 5 disables saves, 6 asks
        /// for sign-in or exits, 10 quits or keeps playing, 11 buys or returns to the start menu,
        /// and 8 and 13 exit.
        /// </summary>
        void updateError(IAsyncResult result) {
            if (currentError == 1) {
                currentError = 0;
                // A null result (the box was dismissed without a choice) is not 0, so it takes the
                // exit branch.
                int? i = Guide.EndShowMessageBox(result);
                if (i == 0) {
                    loadType = "F";
                    isStorageOperationPending = false;
                    currentError = 0;
                } else {
                    currentError = 0;
                    this.Exit();
                }
            } else if (currentError == 2) {
                currentError = 0;
                int? i = Guide.EndShowMessageBox(result);
                if (i == 0) {
                    loadType = "F";
                    isStorageOperationPending = false;
                    currentError = 0;
                } else {
                    currentError = 0;
                    this.Exit();
                }
            } else if (currentError == 3) {
                currentError = 0;
                loadType = "CreateFirstTime";
                //tried loading data file, now lets create a new data file
            } else if (currentError == 4) {
                currentError = 0;
                //Controller Diconnected
            } else if (currentError == 5) {
                currentError = 0;
                disableSaves = true;
                loadType = "X";
                //no saving to device
            } else if (currentError == 6) {
                currentError = 0;
                int? i = Guide.EndShowMessageBox(result);
                if (i == 0) {
                    //Sign In - will try this
                    currentError = 7;
                    foundPlayer = false;//force a new player to be located before going back to the game.
                } else if (i == 1) {
                    //Exit Game
                    this.Exit();
                }
            } else if (currentError == 8) {
                currentError = 0;
                this.Exit();
            } else if (currentError == 10) {
                currentError = 0;
                // The menu's own copy is cleared too, because Update copies
                // dgcMenuSystem.currentError into currentError while the start menu is open, which
                // would reopen the prompt.
                dgcMenuSystem.currentError = 0;
                int? i = Guide.EndShowMessageBox(result);
                if (i == 0) {
                    //keepplaying
                } else if (i == 1) {
                    //Exit without Saving.
                    this.Exit();
                }
            } else if (currentError == 11) {
                currentError = 0;
                int? i = Guide.EndShowMessageBox(result);
                if (i == 0) {
                    currentError = 12;
                } else if (i == 1) {
                    // Returning to the game cancels the pending checkpoint load, idles storage and
                    // reopens the start menu on the next Update.
                    gameStory.pendingLoadLevel = -1;
                    loadType = "X";
                    loadStartMenu = true;
                }

            } else if (currentError == 13) {
                currentError = 0;
                this.Exit();
            }
        }

        /// <summary>
        /// Discovery happens one stage per frame. The first controller, One to Four, pressing A or
        /// Start becomes myPlayer; then on Xbox a signed-in gamer is required (error 6 otherwise),
        /// while other platforms accept at once; then storage is requested once with loadType "F".
        /// After a profile is found, the pad is read into myGamePad every frame, trial mode is
        /// refreshed, and a disconnect (error 4) or sign-out (error 8) is raised.
        /// </summary>
        private void gamePadEvents(double elapsedTime) {
            if (!foundPlayer && lookForPlayer) {
                //look for a player
                for (PlayerIndex p = PlayerIndex.One; p <= PlayerIndex.Four; p++) {
                    // The lowest index wins when several controllers press at once, because the
                    // loop breaks on the first match.
                    if (Microsoft.Xna.Framework.Input.GamePad.GetState(p).Buttons.A == ButtonState.Pressed) {
                        myPlayer = p;
                        foundPlayer = true;
                        break;
                    } else if (Microsoft.Xna.Framework.Input.GamePad.GetState(p).Buttons.Start == ButtonState.Pressed) {
                        myPlayer = p;
                        foundPlayer = true;
                        break;
                    }
                }
            } else if (foundPlayer && !foundProfile) {
                //look for a signedin gamer for the requested player storage
                //only the console requires a signed-in profile
                // A signed-in profile is required only on the console. On other platforms the
                // check is skipped and storage selection starts.
                if (Environment.OSVersion.Platform == PlatformID.Xbox) {
                    // Re-checked every frame while no profile is found, so error 6 is raised again
                    // until someone signs in.
                    Microsoft.Xna.Framework.GamerServices.SignedInGamer gamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[myPlayer];
                    if (gamer != null) {
                        foundProfile = true;
                        getStorage = true;
                    }
                    else
                        currentError = 6;
                } else {
                    getStorage = true;
                    foundProfile = true;
                }
            } else if (getStorage && !foundStorage) {
                loadType = "F";
                foundStorage = true;
            }

            if (foundProfile) {
                myGamePad.getCurrentGamePad(Microsoft.Xna.Framework.Input.GamePad.GetState(myPlayer).Buttons, Microsoft.Xna.Framework.Input.GamePad.GetState(myPlayer).ThumbSticks, Microsoft.Xna.Framework.Input.GamePad.GetState(myPlayer).DPad, myPlayer, Microsoft.Xna.Framework.Input.GamePad.GetState(myPlayer).Triggers, elapsedTime);
                // Refreshed only while trial mode is on, so the flag can change from true to false
                // here but not back.
                if (gameStory.isTrialMode)
                    gameStory.isTrialMode = Guide.IsTrialMode;
                // The disconnect check comes first; a disconnected pad never reaches the sign-out
                // check.
                if (Microsoft.Xna.Framework.Input.GamePad.GetState(myPlayer).IsConnected == false && foundPlayer) {
                    currentError = 4;
                } else if (foundPlayer && foundStorage) {
                    Microsoft.Xna.Framework.GamerServices.SignedInGamer gamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[myPlayer];
                    if (gamer == null) {
                        currentError = 8;
                    }
                }
            }
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime) {

            // Set every frame, so player discovery is always active, not only after the startup
            // videos.
            lookForPlayer = true;

            //we need to look for the controller and acutivate when found.
            if (gameStory.quitGame) this.Exit();

            //get player
            gamePadEvents(gameTime.ElapsedGameTime.TotalMilliseconds);


            // Runs after input, so a loadType of "F" set this frame opens the selector in the same
            // frame.
            storageLocal();

            //Show error messages
            currentErrorDisplay();
            if (gameStarted == true) mainMenu = true;

            // Rumble only in the Action state, with a found player and no error pending; otherwise
            // both motors are set to zero every frame.
            if (currentDM.heroDM.heroStatus.doVibration() && currentError == 0 && foundPlayer && currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Action) {
                Microsoft.Xna.Framework.Input.GamePad.SetVibration(myGamePad.myPlayer, currentDM.heroDM.heroStatus.vibrateA, this.currentDM.heroDM.heroStatus.vibrateB);
            } else
                Microsoft.Xna.Framework.Input.GamePad.SetVibration(myGamePad.myPlayer, 0, 0);

            // A story load has requested new textures; they are applied here, before the state
            // dispatch, and queued sprite text is dropped.
            if (gameStory.isLoadData) {
                updateTextures();
                currentDM.spriteTextList.Clear();
                gameStory.isLoadData = false;
            }

            if(gameStory.restBGManager) {
                gameStory.restBGManager = false;
                currentDM.backgroundDM.reset();
            }

            currentDM.gameTime = gameTime;
            // Accumulates total elapsed time across frames.
            elapsedTime += gameTime.ElapsedGameTime;

            targetClip.position = currentDM.currentTarget;

            //Auto Power on Shields
            if (currentDM.heroDM.heroStatus.canChargeShield) {
                // Edge-triggered: a pull above 0.5 charges once, and another charge is allowed
                // only after the trigger drops below 0.2. Example: 0.6 charges, 0.4 does nothing,
                // 0.1 re-arms, and 0.7 charges again.
                if (myGamePad.leftTrigger > .5f && nextChargeOk) {
                    nextChargeOk = false;
                    if (gameStory.coreData.currentBattery.addCharge()) {
                        currentDM.soundEM.addSFX("ShieldPowerUp", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    } else {
                        currentDM.soundEM.addSFX("UI_Misc23", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    }
                } else if (myGamePad.leftTrigger < .2f) nextChargeOk = true;
            }

            // Clears isStartMenu once the menu has deactivated itself. While the menu is open,
            // Update mirrors its error code and turns a chosen level into the LoadGame state with
            // pendingLoadLevel set.
            if (isStartMenu && !dgcMenuSystem.isActive) {

                isStartMenu = false;
            } else if(isStartMenu) {
                currentError = dgcMenuSystem.currentError;

                if (dgcMenuSystem.loadNewLevel != -1) {
                    dgcMenuSystem.isActive = false;
                    currentDM.gameMainState = CurrentDisplayManagers.gameMainStateEnum.LoadGame;
                    gameStory.pendingLoadLevel = dgcMenuSystem.loadNewLevel;
                    dgcMenuSystem.loadNewLevel = -1;
                }
            }

            // Start opens the menu with a reset, except during conversations, videos or when it is
            // already open; loadStartMenu (from the trial dialog) opens it without a reset.
            if (canStartMenu()) {
                dgcMenuSystem.loadFiles = gameStory.addLoadFilesForMenu();
                currentDM.heroDM.heroStatus.vibrateA = 0;
                currentDM.heroDM.heroStatus.vibrateB = 0;
                this.isStartMenu = true;
                dgcMenuSystem.reset(currentDM.gameMainState, myVariablesPerm);
                dgcMenuSystem.isActive = true;
                //set phone message if not open before
                addVideoToPhoneMenu(currentDM.backgroundDM.phoneVideoRefId);
            } else if (loadStartMenu) {
                loadStartMenu = false;
                dgcMenuSystem.loadFiles = gameStory.addLoadFilesForMenu();
                currentDM.heroDM.heroStatus.vibrateA = 0;
                currentDM.heroDM.heroStatus.vibrateB = 0;
                this.isStartMenu = true;
                dgcMenuSystem.isActive = true;
                //set phone message if not open before
                addVideoToPhoneMenu(currentDM.backgroundDM.phoneVideoRefId);
            }

            // The state dispatch runs only while the menu is closed and no story load is waiting
            // for its textures.
            if (!isStartMenu && !gameStory.isLoadData) {

                // After a purchase the player returns to a Conversation; once trial mode is off,
                // story 1002 loads.
                if (gamePurchasedCheck && currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Conversation) {
                    //player is back from purchasing the game.   Let's see if they have actually purchased it yet
                    if (!gameStory.isTrialMode) {
                        //no error just move past this
                        gamePurchasedCheck = false;
                        delayTextDraw = true;
                        pendingTextureLibraryId = gameStory.loadStory(1002, currentDM, myVariablesPerm, out newLoop);
                    }
                }
                // Every display entry is reset and hidden each frame, so only what the handlers
                // below add this frame is drawn.
                resetDisplayList();
                currentDM.resetPlayingSoundToHero();
                currentDM.updateHeroBatteryStatus();
                checkNewCoreEvent();

                // Cues still playing are reported to currentDM after resetPlayingSoundToHero
                // cleared its list.
                foreach (Cue c in this.playingLoopQue) {
                    //check to see if loop has ended and needs to be marked done.
                    if (c.IsPlaying) currentDM.addPlayingSoundToHero(c.Name);

                }

                if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Action) {
                    
                    // In Action, popUps decides whether the left stick may move the hero this
                    // frame.
                    allowTargetPlayerMovement = currentDM.popUps(spriteDM,myGamePad,this.gameStory);
                    
                    updateActionState(gameTime);
                    currentDM.updateEnemy(spriteDM);
                    currentDM.addDamageFromCover();
                    currentDM.backgroundDM.changeState(BackgroundDisplayManager.baseStateEnum.BGBasic, spriteDM, currentDM.screenShake, currentDM.soundEM);
                    currentDM.checkForInactiveCover();
                    currentDM.displayShieldHP(spriteDM, myFontCondensed);

                    // On death, if the story allows it, loadDeath supplies the death video id;
                    // otherwise the death is undone and 100 hit points are added to the current
                    // value.
                    if (currentDM.heroDM.heroStatus.isDead) {
                        deathVideoId = -1;
                        if (gameStory.canHeroDie()) {
                            deathVideoId = gameStory.loadDeath(currentDM);
                        } else {
                            //death ignored due to story element.  Reset hero vales and replenish HP.  Continue
                            currentDM.heroDM.heroStatus.isDead = false;
                            currentDM.heroDM.hp = currentDM.heroDM.hp + 100;
                        }
                    }

                    // Checked after the Action handlers, which may have switched the state to
                    // Explore; in that case story 137 moves on to story 138.
                    if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Explore && gameStory.currentStoryId() == 137) {
                        //move to next level
                        delayTextDraw = true;
                        newLoop = "";
                        gameStory.loadStory(138, currentDM, myVariablesPerm, out newLoop);
                        spriteDM.resetDisplayList();

                        addNewLoop(newLoop);
                    }
                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.GotoDataFragment) {
                    // Opens the menu directly on a data fragment or data display screen, then sets
                    // the state back to Explore so the menu is not reopened next frame.
                    isStartMenu = true;
                    this.dgcMenuSystem.reset(currentDM.gameMainState, this.myVariablesPerm);
                    dgcMenuSystem.isActive = true;
                    this.addVideoToPhoneMenu(this.currentDM.backgroundDM.phoneVideoRefId);
                    dgcMenuSystem.addExamIDForDataFragStartup(currentDM.examIdForDataFragDM);
                    this.currentDM.gameMainState = CurrentDisplayManagers.gameMainStateEnum.Explore;

                } else if(currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.GotoDataDisplay) {
                    isStartMenu = true;
                    this.dgcMenuSystem.reset(this.currentDM.gameMainState, this.myVariablesPerm);
                    this.dgcMenuSystem.isActive = true;
                    this.addVideoToPhoneMenu(this.currentDM.backgroundDM.phoneVideoRefId);
                    this.dgcMenuSystem.addExamIDForDataDisplayStartup(currentDM.examIdForDataFragDM);
                    this.currentDM.gameMainState = CurrentDisplayManagers.gameMainStateEnum.Explore;

                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Explore) {
                    currentDM.popUps(spriteDM,myGamePad,this.gameStory);
                    currentDM.checkForExploreEvent(this.gameStory, gameStory.coreData);

                    currentDM.backgroundDM.takeCover = false;

                    updateExploreState(gameTime);

                    currentDM.backgroundDM.changeState(BackgroundDisplayManager.baseStateEnum.BGBasic, spriteDM, currentDM.screenShake, currentDM.soundEM);
                    currentDM.updateEnemy(spriteDM);

                    updateVideoLogic();

                    // A pending story event turns Explore into PopupMessage and plays an alert
                    // sound.
                    if (masterCollection.currentEventType != DisplayDataMasterCollection.eventType.None) {
                        masterCollection.currentEventType = DisplayDataMasterCollection.eventType.None;
                        currentDM.gameMainState = CurrentDisplayManagers.gameMainStateEnum.PopupMessage;
                        currentDM.soundEM.addSFX("alert_asterisk_3", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                    }

                    currentDM.displayShieldHP(spriteDM, myFontCondensed);

                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.PopupMessage) {
                    currentDM.backgroundDM.changeState(BackgroundDisplayManager.baseStateEnum.BGBasic, spriteDM, currentDM.screenShake, currentDM.soundEM);
                    currentDM.updateEnemy(spriteDM);
                    currentDM.heroDM.changeState(currentDM.soundEM, HeroDisplayManager.baseStateEnum.Explore, spriteDM, currentDM.currentTarget, myGamePad.padXPressed, gameTime, currentDM.screenShake, myGamePad.joyLeftDirectionAmount);
                    updateVideoLogic();

                    // The popup text and its origin are set every frame in this state. Pressing A
                    // opens the menu on the message view and returns to Explore; clearing
                    // popUpText stops drawPopupSprite.
                    popUpText = "New Text Message Received";
                    popUpTextOrigin = centerText(true, popUpText, 0);
                    popUpType = popUpTypeEnum.Message;
                    if (myGamePad.padAPressed) {
                        if (popUpType == popUpTypeEnum.Message) {
                            //Menu system shoud only open in the deep state
                            this.dgcMenuSystem.reset(currentDM.gameMainState, myVariablesPerm);
                            dgcMenuSystem.loadFiles = gameStory.addLoadFilesForMenu();
                            this.dgcMenuSystem.isActive = true;
                            isStartMenu = true;
                            dgcMenuSystem.openMessage();
                            addVideoToPhoneMenu(currentDM.backgroundDM.phoneVideoRefId);
                            currentDM.gameMainState = CurrentDisplayManagers.gameMainStateEnum.Explore;
                            popUpText = "";
                        }
                    }
                    currentDM.displayShieldHP(spriteDM, myFontCondensed);
                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.ExploreAction) {
                    currentDM.backgroundDM.takeCover = false;

                    updateExploreState(gameTime);

                    //only hero
                    currentDM.heroDM.changeState(currentDM.soundEM, HeroDisplayManager.baseStateEnum.FireExplore, spriteDM, currentDM.currentTarget, myGamePad.padXPressed, gameTime, currentDM.screenShake, myGamePad.joyLeftDirectionAmount);
                    currentDM.backgroundDM.changeState(BackgroundDisplayManager.baseStateEnum.BGBasic, spriteDM, currentDM.screenShake, currentDM.soundEM);
                    currentDM.updateEnemy(spriteDM);
                    // A shot fired while exploring queues its pending variables; the state returns
                    // to Explore once the hero is Waiting.
                    if (currentDM.heroDM.getCurrentAction() == HeroStatusData.currentAction.FiredExplore) currentDM.addPendingVariablesFire();

                    if (currentDM.heroDM.getCurrentAction() == HeroStatusData.currentAction.Waiting) {
                        currentDM.gameMainState = CurrentDisplayManagers.gameMainStateEnum.Explore;
                    }
                    updateVideoLogic();
                    currentDM.displayShieldHP(spriteDM, myFontCondensed);
                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Searching) {
                    currentDM.UIDisplaySearching(spriteDM, gameStory.coreData, myGamePad.padAPressed, this.myFontCondensed, currentDM.soundEM, this.spriteRDM);
                    currentDM.backgroundDM.changeState(BackgroundDisplayManager.baseStateEnum.BGBasic, spriteDM, currentDM.screenShake, currentDM.soundEM);
                    currentDM.updateEnemy(spriteDM);
                    currentDM.heroDM.changeState(currentDM.soundEM, HeroDisplayManager.baseStateEnum.BasicStance, spriteDM, currentDM.currentTarget, myGamePad.padXPressed, gameTime, currentDM.screenShake, myGamePad.joyLeftDirectionAmount);
                    currentDM.heroDM.heroStatus.currectActionType = HeroStatusData.currentAction.Searching;

                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.UI) {
                    updateUIState(gameTime);
                    currentDM.backgroundDM.changeState(BackgroundDisplayManager.baseStateEnum.BGBasic, spriteDM, currentDM.screenShake, currentDM.soundEM);
                    currentDM.updateEnemy(spriteDM);

                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.CheckPointSave) {
                    //this is a check screen
                    updateVideoLogic();
                    // The checkpoint save spans several frames. While a device is being chosen the
                    // status is Starting; once storage is idle, the variables are copied into
                    // coreData, SAVEGAME starts and the status becomes Waiting; when storage is
                    // back at "X", the status becomes Complete and the text is drawn; A then
                    // continues the story through videoEnded.
                    if (loadType == "F") {
                        gameStory.checkPointCurrentStatus = StoryData.GameStoryCollection.checkPointStatus.Starting;
                    } else if (gameStory.checkPointCurrentStatus == StoryData.GameStoryCollection.checkPointStatus.Starting && loadType == "X") {
                        loadType = "SAVEGAME";
                        myVariablesPerm.getVariableList(out gameStory.coreData.variableListHolding);
                        myVariablesPerm.getInventoryList(out gameStory.coreData.inventoryListHolding);
                        gameStory.checkPointCurrentStatus = StoryData.GameStoryCollection.checkPointStatus.Waiting;
                        //then wait for storage to go avalaible
                    }
                    if (gameStory.checkPointCurrentStatus == StoryData.GameStoryCollection.checkPointStatus.Waiting && loadType == "X") {//loop to post save message.
                        gameStory.checkPointCurrentStatus = StoryData.GameStoryCollection.checkPointStatus.Complete;
                        gameStory.drawCheckPointText();
                    }
                    if (gameStory.checkPointCurrentStatus == StoryData.GameStoryCollection.checkPointStatus.Complete) {
                        if (myGamePad.padAPressed) {
                            //continue with current story
                            delayTextDraw = true;
                            mySpriteText.Clear();
                            string newPlayShipLoop4 = "";
                            pendingTextureLibraryId = gameStory.videoEnded(currentDM, this.myVariablesPerm, out newPlayShipLoop4, false);
                            addNewLoop(newPlayShipLoop4);
                            playConversationSound();
                            currentVideoPlaying = 0;
                            videoPlaying = false;
                        }
                    }

                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.LoadGame) {
                    // Waits until storage is idle and no error is pending. A pending level starts
                    // LOADCHECKPOINT and resets the delay; after the load clears pendingLoadLevel,
                    // the delay fills up, and only then are the saved lists restored and the saved
                    // story loaded.
                    if (loadType == "X" && currentError == 0) {
                        if (gameStory.pendingLoadLevel != -1) {
                            loadType = "LOADCHECKPOINT";
                            changeDelayLoad = 0.0f;
                        } else if (changeDelayLoad < 1) {
                            // Grows by elapsed time divided by delayLoad (4 s). Example: 16.7 ms
                            // frames add about 0.0042 each, so it passes 1 after about 240 frames.
                            changeDelayLoad += (gameTime.ElapsedGameTime.TotalMilliseconds / delayLoad.TotalMilliseconds);
                        } else if (gameStory.pendingLoadLevel == -1 && changeDelayLoad > 1) {
                            mySpriteText.Clear();
                            videoPlaying = false;
                            myVariablesPerm.replaceVariableList(gameStory.coreData.variableListHolding);
                            myVariablesPerm.replaceInventoryList(gameStory.coreData.inventoryListHolding);
                            masterCollection.storyEvents.Clear();
                            // Joystick lag is reset to 120 ms whenever a save is loaded.
                            gameStory.coreData.joyStickLag = TimeSpan.FromMilliseconds(120);
                            dgcMenuSystem.coreSaveData = gameStory.coreData;
                            currentDM.heroDM.currentBattery = gameStory.coreData.currentBattery;
                            pendingTextureLibraryId = gameStory.loadStory(gameStory.coreData.currentStory, currentDM, myVariablesPerm, out newLoop);
                            addNewLoop(newLoop);
                            if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Conversation) playConversationSound();
                        }
                    }
                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.PowerUI) {
                    // Story 114 forces texture library 6 on every PowerUI frame.
                    if (gameStory.currentStoryId() == 114) this.pendingTextureLibraryId = 6;
                    //this is a special screen
                    currentDM.heroDM.heroStatus.canChargeShield = false;
                    currentDM.UIPowerFix(spriteDM, myGamePad, gameStory, currentDM.soundEM);
                    //Extra Video
                    updateVideoLogic();
                    currentDM.heroDM.changeState(currentDM.soundEM, HeroDisplayManager.baseStateEnum.Off, spriteDM, currentDM.currentTarget, myGamePad.padXPressed, gameTime, currentDM.screenShake, myGamePad.joyLeftDirectionAmount);
                    currentDM.displayShieldHP(spriteDM, myFontCondensed);
                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Video) {
                    updateVideoLogic();
                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.VideoCheckPoint) {
                    // delayTextDraw is set every frame and cleared by updateVideoLogic only once
                    // the video has stopped, so the block below runs only after each startup video
                    // ends.
                    delayTextDraw = true;
                    updateVideoLogic();
                    if (gameStory.loadInitialData && !delayTextDraw) {
                        // Calls 1 to 4 load libraries 20 to 23 and queue videos 358 to 361. The
                        // fifth call loads library 24, then the step-5 branch moves to step 6 and
                        // queues video 362. After that, the story continues only once a player and
                        // profile have been found.
                        intialTextureBigLoad();
                        //startup loads
                        if (currentInitialLoad == 1) {
                            currentDM.addVideo(358);
                        }
                        else if(currentInitialLoad == 2) {
                            currentDM.addVideo(359);
                        }
                        else if(currentInitialLoad == 3) {
                            currentDM.addVideo(360);

                        } else if (currentInitialLoad == 4) {
                            currentDM.addVideo(361);
                        }
                        else if(currentInitialLoad == 5) {
                            lookForPlayer = true;
                            currentInitialLoad = 6;
                            currentDM.addVideo(362);
      
                        }
                        else if(foundPlayer && foundProfile) {
                            // Trial status is read when the startup sequence ends, and videoEnded
                            // then loads the next story step.
                            gameStory.isTrialMode = Guide.IsTrialMode;
                            currentDM.soundEM.addSFX("LasetBShot", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                            gameStory.loadInitialData = false;
                            newLoop = "";
                            delayTextDraw = true;
                            pendingTextureLibraryId = gameStory.videoEnded(currentDM, this.myVariablesPerm, out newLoop, false);
                            addNewLoop(newLoop);
                        }
                    }
                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Conversation) {
                     // Text is shown only on frames where updateVideoLogic finds the conversation
                     // video stopped, because this line sets delayTextDraw every frame.
                     delayTextDraw = true;
                    updateVideoLogic();
                    if (myGamePad.padAPressed) {
                        // A first press while text is still typing forces it to finish
                        // (isFinishedDrawing) and plays a beep; a later press advances the
                        // conversation.
                        if (isFinishedDrawing() && !delayTextDraw) {
                            mySpriteText.Clear();

                            // A pass-through scene takes its next story id from question 1. Id
                            // 1002 loads 1102 in trial mode or 1002 otherwise, and resets the base
                            // game data.
                            if (this.currentDM.backgroundDM.masterCollection.currentConversationData.sceneType == "PassThruToNewScene") {
                                currentDM.soundEM.addSFX("Arcade Beep 03", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                                engineSound = soundBankStoryVoice.GetCue("Blank");
                                engineSound.Play();
                                newLoop = "";
                                // Only the 1002 id gets the trial check and the reset.
                                if (currentDM.backgroundDM.masterCollection.currentConversationData.getQuestionId(1) == 1002) {
                                    //checking for trial status, then all good, continue past this question and load data.
                                    delayTextDraw = true;
                                    if (gameStory.isTrialMode) pendingTextureLibraryId = gameStory.loadStory(1102, currentDM, myVariablesPerm, out newLoop);
                                    else pendingTextureLibraryId = gameStory.loadStory(1002, currentDM, myVariablesPerm, out newLoop);
                                    resetBaseGameData();
                                } else {
                                    //checkForNextStory
                                    if (gameStory.currentStoryId() != currentDM.backgroundDM.masterCollection.currentConversationData.getQuestionId(1)) {
                                        delayTextDraw = true;

                                        pendingTextureLibraryId = gameStory.loadStory(currentDM.backgroundDM.masterCollection.currentConversationData.getQuestionId(1), currentDM, myVariablesPerm, out newLoop);
                                        if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Conversation) playConversationSound();
                                    } else {
                                        Console.WriteLine("Smothing is wrong");
                                    }

                                }
                                addNewLoop(newLoop);
                                resetVideoPlayer();

                            } else if (conversationSpecialMenuOptions()) {
                                //menu option already handled
                            } else {
                                // Ordinary dialogue advances to the next line; the loop is changed
                                // only when a name other than "NA" comes back.
                                delayTextDraw = true;
                                newLoop = "NA";
                                gameStory.nextConversation(currentDM, out newLoop);
                                if (newLoop != "NA") addNewLoop(newLoop);
                                playConversationSound();
                            }

                        } else {
                            currentDM.soundEM.addSFX("Arcade Action 04", SoundEffectsManager.soundData.soundEffectType.SFX, false);
                        }
                      
                    } else if (myGamePad.anyDirection != GamePadControl.direction.NotSet & joySpanOk(gameTime)) {
                        // Directions change the choice only in BasicDialogue. Because & evaluates
                        // both sides, joySpanOk advances its timer, and may reset it, even on
                        // frames with no direction held.
                        if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneType == "BasicDialogue") this.gameStory.updateConversationChoice(myGamePad.anyDirection, currentDM);
                    }
                } else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.ExploreVideo) updateVideoLogic();
                // Each queued effect becomes particles at its position and depth; Emitter entries
                // are skipped, and the list is then cleared.
                if (effectList.Count > 0) {
                    foreach (effectListData ed in effectList) {
                        if (ed.effectType == StateEffectParticles.Explosions) UpdateExplosions(ed.position, ed.depth);
                        else if (ed.effectType == StateEffectParticles.SmokePlume) UpdateSmoke(ed.position, ed.depth);
                    }
                    effectList.Clear();
                }
                // Turns this frame's shake level into an offset and passes it to the smoke plume.
                updateShake();
                smokePlume.shake = this.currentDM.screenShake.currentShake;
                //fire state and gun logic added to each screen method
            } else {
                // While the menu is open, a phone video it asks for is loaded into its player.
                if (dgcMenuSystem.newVideoFile != -1) {
                    this.addVideoToPhoneMenu(this.dgcMenuSystem.newVideoFile);
                    dgcMenuSystem.newVideoFile = -1;
                }

            }

            // Removes at most one stopped cue per frame; the break is required because a List
            // cannot change during foreach.
            foreach (Cue c in this.playingLoopQue) {
                if (c.IsStopped) {
                    this.playingLoopQue.Remove(c);
                    break;
                }
            }
            playEngine = false;


            // Plays each deferred request once, marked with hasBeenPLayed. A tracked voice is
            // skipped if a cue with that name is in the queue in any state; a tracked SFX is
            // skipped only while a same-named cue has not stopped; tracked music plays without
            // being queued; anything else comes from the SFX bank.
            foreach (SoundEffectsManager.soundData s in currentDM.soundEM.playDefferedSFX) {
                //catch cases where something is already playing and not a loop.
                if (!s.hasBeenPLayed) {
                    s.hasBeenPLayed = true;
                    playEngine = false;
                    // Voice cues are added to playingLoopQue, so each frame reports them to
                    // currentDM while they play.
                    if (s.isTrackAble && s.soundType == SoundEffectsManager.soundData.soundEffectType.Voice) {
                        bool needToPlayB = false;
                        foreach (Cue cB in this.playingLoopQue) {
                            if (cB.Name == s.soundName) {
                                needToPlayB = true;
                                break;
                            }
                        }
                        if (!needToPlayB) {
                            c = soundBankVoice.GetCue(s.soundName);
                            this.playingLoopQue.Add(c);
                            this.engineSound = c;
                            this.playEngine = true;
                        }
                    } else if (s.isTrackAble && s.soundType == SoundEffectsManager.soundData.soundEffectType.Music) {
                        // Music cues come from the loop bank and are not added to playingLoopQue.
                        this.engineSound = soundBankMusic.GetCue(s.soundName);
                        playEngine = true;
                    } else if (s.isTrackAble && s.soundType == SoundEffectsManager.soundData.soundEffectType.SFX) {
                        bool needToPlayB = false;
                        foreach (Cue cB in this.playingLoopQue) {
                            // The same tracked effect is not started again while it still plays.
                            if (cB.Name == s.soundName && !cB.IsStopped) {
                                needToPlayB = true;
                                break;
                            }
                        }
                        if (!needToPlayB) {
                            c = soundBank.GetCue(s.soundName);
                            // Sets the cue's "Volume" variable from the request before it plays.
                            c.SetVariable("Volume", s.variableFloat);
                            this.playingLoopQue.Add(c);
                            this.engineSound = c;
                            this.playEngine = true;
                        }
                    } else {
                        //new SFX to fire
                        this.engineSound = soundBank.GetCue(s.soundName);
                        playEngine = true;
                    }

                    if (playEngine) {
                        engineSound.Play();
                    }
                }
            }

            // Keeps XACT running: cue state and playback advance only when the engine is updated.
            audioEngine.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// Starts a fresh game: new variables and core data, full hit points, and battery 1 added
        /// and made current. The hero and the menu hold references to the old objects, so both are
        /// assigned the new ones.
        /// </summary>
        private void resetBaseGameData() {
            //null out battery and events
            masterCollection.storyEvents.Clear();
            // A new instance; later menu resets and story loads receive this object.
            myVariablesPerm = new Data.VariablesPerm();
            currentDM.heroDM.hp = currentDM.heroDM.maxHp;//reset hp on World change and death.
            //reset core save data
            gameStory.coreData = new StoryData.CoreSaveData();

            BatteryData tempB = new BatteryData();
            tempB.addBattery(1, "Adams/42", 1000, 20, .50M, .25M, 1);
            gameStory.coreData.addBatteryToInventory(tempB);
            gameStory.coreData.makeBatteryCurrent(1);
            currentDM.heroDM.currentBattery = gameStory.coreData.currentBattery;
            dgcMenuSystem.coreSaveData = gameStory.coreData;
        }

        /// <summary>
        /// Difficulty scenes set the difficulty, load story 0 and return true, so Update skips the
        /// normal advance. On MainMenuTrial, question 3 raises error 12 (purchase) but returns
        /// false, so the conversation still advances.
        /// </summary>
        private bool conversationSpecialMenuOptions() {
            if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneRefName == "MainMenu:Easy") {
                this.delayTextDraw = true;
                gameStory.coreData.difficulty = StoryData.CoreSaveData.gameDifficultySetting.Easy;
                  pendingTextureLibraryId = gameStory.loadStory(000, currentDM, myVariablesPerm, out newLoop);
                addNewLoop(newLoop);
                return true;
            } else if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneRefName == "MainMenu:Normal") {

                this.delayTextDraw = true;
                gameStory.coreData.difficulty = StoryData.CoreSaveData.gameDifficultySetting.Normal;
                pendingTextureLibraryId = gameStory.loadStory(000, currentDM, myVariablesPerm, out newLoop);
                addNewLoop(newLoop);
                return true;
            } else if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneRefName == "MainMenu:Hard") {

                this.delayTextDraw = true;
                gameStory.coreData.difficulty = StoryData.CoreSaveData.gameDifficultySetting.Hard;
                pendingTextureLibraryId = gameStory.loadStory(000, currentDM, myVariablesPerm, out newLoop);
                addNewLoop(newLoop);
                return true;
            } else if (currentDM.backgroundDM.masterCollection.currentConversationData.sceneRefName == "MainMenuTrial") {

                if (gameStory.getCurrentQuestion() == 3) {
                    currentError = 12;
                }
                return false;
            } else return false;



        }


        /// <summary>
        /// Level 0 means no offset; levels 1, 2, 3 and higher pass wider argument pairs to
        /// getRandomBetween for each axis. The level is then reset to 0, so shaking lasts only
        /// while something raises it every frame.
        /// </summary>
        private void updateShake() {
            if (currentDM.screenShake.currentShakeLevel == 0) currentDM.screenShake.currentShake = Vector2.Zero;
            else if (currentDM.screenShake.currentShakeLevel == 1) currentDM.screenShake.currentShake = new Vector2(currentDM.heroDM.getRandomBetween(-2, 4), currentDM.heroDM.getRandomBetween(-2, 4));
            else if (currentDM.screenShake.currentShakeLevel == 2) currentDM.screenShake.currentShake = new Vector2(currentDM.heroDM.getRandomBetween(-5, 10), currentDM.heroDM.getRandomBetween(-5, 10));
            else if (currentDM.screenShake.currentShakeLevel == 3) currentDM.screenShake.currentShake = new Vector2(currentDM.heroDM.getRandomBetween(-10, 20), currentDM.heroDM.getRandomBetween(-10, 20));
            else currentDM.screenShake.currentShake = new Vector2(currentDM.heroDM.getRandomBetween(-20, 30), currentDM.heroDM.getRandomBetween(-15, 30));
            // Consumed each frame; code that wants shaking must set the level again.
            currentDM.screenShake.currentShakeLevel = 0;
        }

        /// <summary>
        /// A refId of -1 uses video ref 100. The file is loaded through the default Content
        /// manager, and the menu's player is stopped so it starts the new file.
        /// </summary>
        private void addVideoToPhoneMenu(int refId) {
            VideoData d = new VideoData();
            if (refId == -1) d = masterCollection.getVideoByRef(100);
            else d = masterCollection.getVideoByRef(refId);
            dgcMenuSystem.myVideoFile = Content.Load<Video>("Video/" + d.videoNamePhysical);
            dgcMenuSystem.isFirstPlay = true;
            if (d.repeatPlay) dgcMenuSystem.isLoop = true;
            else dgcMenuSystem.isLoop = false;
            dgcMenuSystem.videoPlayer.Stop();
        }

        /// <summary>
        /// True only when Start is pressed with a known player, outside Conversation, Video and
        /// VideoCheckPoint, and while the menu is closed.
        /// </summary>
        private bool canStartMenu() {
            if (myGamePad.pressStart && foundPlayer) {
                if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Conversation) return false;
                else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.VideoCheckPoint) return false;
                else if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Video) return false;
                else if (dgcMenuSystem.isActive) return false;
                else return true;
            } else return false;
        }

        /// <summary>
        /// Returns every display entry to its defaults and hides it, and hides all sprite text, so
        /// each frame is built from scratch.
        /// </summary>
        private void resetDisplayList() {
            foreach (CurrentDisplayManagers.spriteText st in currentDM.spriteTextList) st.isDisplayed = false;
            foreach (DisplayDataGameVersion d in spriteDM.displayList) {
                d.scale = 1;
                d.rotation = 0;
                d.alpha = 255;
                d.depth = .5f;
                d.origin = Vector2.Zero;
                d.myColor = Color.White;
                d.baseImageName = "";
                d.currentFrame = 0;
                d.objectType = DisplayDataGameVersion.ObjectTypeEnum.Effect;
                d.objectId = -1;
                d.examId = -1;
                d.spriteWidthOverride = 0;
                d.isDisplayed = false;
            }
        }

        /// <summary>
        /// A "Battery" core event adds a story event to the master collection and is then
        /// acknowledged, so it fires once.
        /// </summary>
        private void checkNewCoreEvent() {
            if (gameStory.coreData.newEvent) {
                if (gameStory.coreData.getEvent() == "Battery") {
                    currentDM.backgroundDM.masterCollection.addStoryEventSimple(102, 4);
                    gameStory.resetEventOk();
                }
            }

        }

        /// <summary>
        /// Latch for the shield charge trigger in Update; it must be true for a pull to count.
        /// </summary>
        bool nextChargeOk = true;
        string currentHeroState = "Waiting";
        private int changeMode = 1;
        /// <summary>
        /// The hero waits while both sticks move the examine position. An automatic exam and an A
        /// press each process UI input, and when both happen in one frame the second library id
        /// wins.
        /// </summary>
        private void updateUIState(GameTime gameTime) {
            HeroDisplayManager.baseStateEnum tempEnum = HeroDisplayManager.baseStateEnum.Waiting;

            currentDM.heroDM.changeState(currentDM.soundEM, tempEnum, spriteDM, currentDM.currentTarget, myGamePad.padXPressed, gameTime, currentDM.screenShake, myGamePad.joyLeftDirectionAmount);

            currentDM.examCurrentPosition(spriteDM, myGamePad.joyLeftDirection, myGamePad.joyRightDirection, myVariablesPerm);

            // An automatic exam can process input without A being pressed.
            if (currentDM.checkForAutoGoExam()) pendingTextureLibraryId = currentDM.proccessUIInput(gameStory, this.myVariablesPerm);

            if (myGamePad.padAPressed) pendingTextureLibraryId = currentDM.proccessUIInput(gameStory, this.myVariablesPerm);
        }

        /// <summary>
        /// The right stick moves the target. A checks for an inventory pickup and then examines the
        /// target; a successful exam switches to the UI state.
        /// </summary>
        private void updateExploreState(GameTime gameTime) {

            test = HeroDisplayManager.baseStateEnum.Explore;
            currentDM.heroDM.changeState(currentDM.soundEM, test, spriteDM, currentDM.currentTarget, myGamePad.padXPressed, gameTime, currentDM.screenShake, myGamePad.joyLeftDirectionAmount);


            currentDM.updateTarget(myGamePad.joyRightVector, spriteDM, gameTime, spriteRDM);
            if (myGamePad.padAPressed) {
                currentDM.checkForNewInvetoryItem(myVariablesPerm,currentDM.soundEM);
                if (currentDM.examCurrentPosition(spriteDM, myGamePad.joyRightDirection, myGamePad.joyRightDirection, myVariablesPerm)) currentDM.gameMainState = CurrentDisplayManagers.gameMainStateEnum.UI;
            }
        }
        /// <summary>
        /// A examines the target position and switches to the UI state when the exam succeeds.
        /// </summary>
        private void updatePowerState(GameTime gameTime) {
            if (myGamePad.padAPressed) {
                if (currentDM.examCurrentPosition(spriteDM, myGamePad.joyRightDirection, myGamePad.joyRightDirection, myVariablesPerm)) currentDM.gameMainState = CurrentDisplayManagers.gameMainStateEnum.UI;
            }
        }
        /// <summary>
        /// Updated from currentDM.popUps on each Action frame.
        /// </summary>
        private bool allowTargetPlayerMovement = true;
        /// <summary>
        /// Later checks override earlier ones: the default is Aiming, the left stick W or E moves,
        /// a trigger above 0.25 with canFire gives Firing, and A while cover is available gives
        /// Duck. Example: trigger 0.3, A pressed and cover available gives Duck, so no shot is
        /// fired.
        /// </summary>
        private void updateActionState(GameTime gameTime) {
            HeroDisplayManager.baseStateEnum tempEnum = HeroDisplayManager.baseStateEnum.Aiming;

            if (allowTargetPlayerMovement) {
                if (myGamePad.joyLeftDirection == GamePadControl.direction.W) tempEnum = HeroDisplayManager.baseStateEnum.MoveLeft;
                else if (myGamePad.joyLeftDirection == GamePadControl.direction.E) tempEnum = HeroDisplayManager.baseStateEnum.MoveRight;
            }

            fireType = FireType.NA;
            // The fire type follows currentFireTypeHero, and the hero state becomes Firing.
            if (myGamePad.rightTrigger > .25f && currentDM.heroDM.heroStatus.canFire) {
                if (currentFireTypeHero == currentFireType.Single) fireType = FireType.Single; else fireType = FireType.Burst;
                tempEnum = HeroDisplayManager.baseStateEnum.Firing;
            }

            // Cover is checked before the A test below, so takeCover reflects this frame.
            if (currentDM.heroDM.heroStatus.canTakeCover) currentDM.checkCover();

            if (myGamePad.padAPressed && currentDM.backgroundDM.takeCover) tempEnum = HeroDisplayManager.baseStateEnum.Duck;


            currentDM.heroDM.changeState(currentDM.soundEM, tempEnum, spriteDM, currentDM.currentTarget, myGamePad.padXPressed, gameTime, currentDM.screenShake, myGamePad.joyLeftDirectionAmount);

            // A shot happens only if Firing survived the overrides and heroDM allows it; damage
            // comes from the current gun in coreData.
            if (tempEnum == HeroDisplayManager.baseStateEnum.Firing && currentDM.heroDM.canFireGun) {
                int gunDMG = gameStory.coreData.currentGunDmg;
                currentDM.fireGun(currentDM.currentTarget, myCurrentTextures, gunDMG, spriteRDM);
            }



            currentDM.updateTarget(myGamePad.joyRightVector, spriteDM, gameTime, spriteRDM);

            currentDM.enemyDM.checkVariable();
        }

        /// <summary>
        /// joySpanOk adds elapsed time divided by 175 ms and returns true, resetting to 0, once the
        /// total passes 1. Starting at 1 makes the first call true. Example: with 16.7 ms frames it
        /// adds about 0.095 each, so it returns true about every 11 frames.
        /// </summary>
        public TimeSpan JoySpan = TimeSpan.FromMilliseconds(175);
        private double changeProgressJoy = 1;
        /// <summary>
        /// Starts at 1; LoadGame sets it to 0 when a level is pending and fills it using delayLoad.
        /// </summary>
        private double changeDelayLoad = 1;
        public TimeSpan delayLoad = TimeSpan.FromSeconds(4);
        private bool joySpanOk(GameTime gameTime) {
            changeProgressJoy += gameTime.ElapsedGameTime.TotalMilliseconds / JoySpan.TotalMilliseconds;
            if (changeProgressJoy > 1) {
                changeProgressJoy = 0;
                return true;
            } else return false;
        }

        /// <summary>
        /// 1 while a queued video has been started; cleared when its end is handled or when nothing
        /// is playing.
        /// </summary>
        int currentVideoPlaying = 0;
        /// <summary>
        /// Set by ShowStatus videos; consumed on the next active frame to show shields and grant a
        /// health bonus.
        /// </summary>
        bool isPendingVideoEvent = false;
        /// <summary>
        /// Set by Death videos, so their end calls videoEnded with the death flag.
        /// </summary>
        bool isPendingDeath = false;
        /// <summary>
        /// Gate for conversation text in Draw; state handlers set it, and updateVideoLogic clears
        /// it when a video stops in a text state.
        /// </summary>
        bool delayTextDraw = true;
        /// <summary>
        /// Clears only the flags; the player itself is not stopped here.
        /// </summary>
        private void resetVideoPlayer() {
            currentVideoPlaying = 0;
            videoPlaying = false;
        }

        /// <summary>
        /// With videos queued, a looping clip is stopped and, once the player is stopped, the first
        /// queued video starts and is removed (one per call). Otherwise, when the active video
        /// stops, the outcome depends on the state: Conversation, VideoCheckPoint and
        /// CheckPointSave only unblock text, death and other states call videoEnded to advance the
        /// story, PowerUI notifies the search window, and a looping clip restarts.
        /// </summary>
        private void updateVideoLogic() {

            if (currentDM.myVideoList.Count() > 0) {
                if (videoIsLooping) {
                    videoIsLooping = false;
                    videoPlayer.Stop();
                }
                // Starting a video needs the player stopped; a stopped looping clip was just
                // cleared above.
                if (videoPlayer.State == MediaState.Stopped && !videoIsLooping) {
                    videoPlayer.IsLooped = false;
                    videoPlaying = false;

                    foreach (VideoData d in currentDM.myVideoList) {
                        currentVideoPlaying = 1;
                        this.delayTextDraw = true;
                        isPendingDeath = false;
                        if (d.videoPlayType == VideoData.VideoPlayType.ShowStatus) isPendingVideoEvent = true;
                        if (d.videoPlayType == VideoData.VideoPlayType.Death) isPendingDeath = true;
                        myVideoFile = Content.Load<Video>("Video/" + d.videoNamePhysical);
                        isFirstPlay = true;
                        videoPlayer.Play(myVideoFile);
                        videoPlaying = true;
                        if (d.repeatPlay) {
                            videoIsLooping = true;
                        }
                        // Removing inside foreach is allowed here because the break leaves the
                        // loop at once.
                        currentDM.myVideoList.Remove(d);
                        break;
                    }

                }
            } else if (videoPlaying) {

                // A ShowStatus video turns on the shield display and grants a health bonus once,
                // on the first call after it starts.
                if (videoPlayer.PlayPosition.Seconds > 9 && isPendingVideoEvent) {
                    isPendingVideoEvent = false;
                    currentDM.isDisplayShieldHP = true;
                    currentDM.addHealthBonus();
                } else if (isPendingVideoEvent) {
                    isPendingVideoEvent = false;
                    currentDM.isDisplayShieldHP = true;
                    currentDM.addHealthBonus();
                }

                // These checks run in order: text states are handled before death, so a death
                // video that ends during a Conversation only unblocks the text.
                if (videoPlayer.State == MediaState.Stopped && currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Conversation) {
                   delayTextDraw = false;
                } else if (videoPlayer.State == MediaState.Stopped && isPendingDeath) {
                    string newLoop = "NA";
                    pendingTextureLibraryId = gameStory.videoEnded(currentDM, this.myVariablesPerm, out newLoop, true);
                    addNewLoop(newLoop);
                    playConversationSound();
                    currentVideoPlaying = 0;
                    videoPlaying = false;

                } else if (videoPlayer.State == MediaState.Stopped && currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.VideoCheckPoint) {
                    delayTextDraw = false;
                    //continue and finish up with delayTextDraw

                } else if (videoPlayer.State == MediaState.Stopped && currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.CheckPointSave) {
                    delayTextDraw = false;
                } else if (videoPlayer.State == MediaState.Stopped && currentDM.gameMainState != CurrentDisplayManagers.gameMainStateEnum.PowerUI && !videoIsLooping) {

                    // Other states advance the story when the video ends and reset the video
                    // flags.
                    if (currentDM.gameMainState != CurrentDisplayManagers.gameMainStateEnum.Conversation) {
                        string newLoop = "NA";
                        pendingTextureLibraryId = gameStory.videoEnded(currentDM, this.myVariablesPerm, out newLoop, false);
                        addNewLoop(newLoop);
                        playConversationSound();
                        currentVideoPlaying = 0;
                        videoPlaying = false;
                    }

                } else if (videoPlayer.State == MediaState.Stopped && currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.PowerUI && !videoIsLooping) {
                    //END Video within the UI
                    this.currentDM.displayExploreSearchWindow.videoStopped();
                } else if (videoPlayer.State == MediaState.Stopped && videoIsLooping) {
                    // A looping clip that stopped on its own is started again with the same file.
                    videoPlayer.Play(myVideoFile);
                }
            } else if (!videoPlaying && currentVideoPlaying != 0) {
                // Clears a stale counter when nothing is playing.
                currentVideoPlaying = 0;
            }
        }

        /// <summary>
        /// Only in Conversation: an empty sound name plays the "Blank" cue; otherwise the named cue
        /// plays from the story voice bank.
        /// </summary>
        private void playConversationSound() {
            if (currentDM.gameMainState == CurrentDisplayManagers.gameMainStateEnum.Conversation) {
                
                if(masterCollection.currentConversationData.soundFileName == "") {
                    //no sound
                    engineSound = soundBankStoryVoice.GetCue("Blank");
                    engineSound.Play();

                } else {
                    engineSound = soundBankStoryVoice.GetCue(masterCollection.currentConversationData.soundFileName);
                    engineSound.Play();
                }
            }
        }

        /// <summary>
        /// One explosion adds particles to both the explosion and the smoke systems at the same
        /// point and depth.
        /// </summary>
        private void UpdateExplosions(Vector2 explosionPosition, float depth) {
            explosion.AddParticles(explosionPosition, Vector2.Zero, depth);
            smoke.AddParticles(explosionPosition, Vector2.Zero, depth);
        }

        /// <summary>
        /// Adds one smoke plume puff at the given position and depth.
        /// </summary>
        private void UpdateSmoke(Vector2 smokePosition, float depth) {


            smokePlume.AddParticles(smokePosition, Vector2.Zero, depth);
        }


        /// <summary>
        /// Returns the first clip with the id across all texture clip lists, or a new empty clip
        /// when none matches.
        /// </summary>
        private DisplayDataClips debugClip(int clipId, string textureName) {
            foreach (Display2dTexture t2d in masterCollection.displayLibrary.textureClipsList) {
                foreach (DisplayDataClips clip in t2d.clips) if (clip.uniqueClipId == clipId) return clip;
            }

            return new DisplayDataClips();
        }

        /// <summary>
        /// Returns half the measured text size, to use as a draw origin that centres the text.
        /// textType 0 uses the header font, 1 the condensed font, and anything else the default
        /// font; center false gives zero. Example: text measuring 300×40 gives (150, 20).
        /// </summary>
        private Vector2 centerText(bool center, string text, int textType) {
            if (!center) return Vector2.Zero;
            Vector2 reverseOrigin = myFont.MeasureString(text) / 2;
            if (textType == 0) return myFontHeader.MeasureString(text) / 2;
            else if (textType == 1) return myFontCondensed.MeasureString(text) / 2;
            else return myFont.MeasureString(text) / 2;
        }

        /// <summary>
        /// True only for a record with this name that is currently loaded; Draw uses it to skip
        /// unloaded textures.
        /// </summary>
        private bool checkForValidTexture(string textureName) {
            foreach (TextureData td in myCurrentTextures) {
                if (td.textureName == textureName && td.textureLoaded) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the loaded texture for the name. Draw calls this only after checkForValidTexture
        /// has succeeded, so there the first loop returns. Otherwise the texture is loaded from the
        /// default Content manager and appended as a new record, and a message is logged.
        /// </summary>
        private Texture2D getTexture(string textureName) {
            foreach (TextureData td in myCurrentTextures) {
                if (td.textureName == textureName && td.textureLoaded) {
                    return td.texture;

                }
                // Logs when the matching record has been unloaded by a library switch.
                if (td.textureLoaded == false && td.textureName == textureName) Console.WriteLine("Error 341:1 - Texture is disposed = " + textureName);
            }
            // The fallback record does not set textureLoaded.
            TextureData tempTextureData = new TextureData();
            tempTextureData.texture = Content.Load<Texture2D>("Images/" + textureName);
            tempTextureData.textureName = textureName;
            myCurrentTextures.Add(tempTextureData);
            loadRectangle(textureName + ".txt");
            Console.WriteLine("Error 341:1 - Texture not found = " + textureName);
            return tempTextureData.texture;
        }

        /// <summary>
        /// Scratch dictionaries filled by loadRectangle and addNewSpriteSplitter; updateTextures
        /// recreates them around each parse.
        /// </summary>
        Dictionary<string, Rectangle> spriteSourceRectanglesOld = new Dictionary<string, Rectangle>();
        Dictionary<string, Dictionary<int, Rectangle>> newSpriteRectableLookup = new Dictionary<string, Dictionary<int,Rectangle>>();
        /// <summary>
        /// Per-texture lookups from base name and frame to source rectangle, shared with the menu;
        /// Draw asks it for every sprite's source rectangle.
        /// </summary>
        SpriteRectableDisplayManager spriteRDM = new SpriteRectableDisplayManager();
        /// <summary>
        /// Pool of display entries: handlers take entries through getNextAvailableDisplay, Draw
        /// renders those marked displayed, and resetDisplayList clears them every frame.
        /// </summary>
        SpriteDisplayDataManager spriteDM = new SpriteDisplayDataManager();
        /// <summary>
        /// Each line has the form "name = x y w h", and its trimmed name maps to that rectangle.
        /// Example: "Run_00001 = 0 64 32 32" gives Rectangle(0, 64, 32, 32). A missing file, a
        /// malformed line or a repeated name stops reading and logs a message; entries read before
        /// that point are kept.
        /// </summary>
        private void loadRectangle(string fileName) {
            List<string> lineString = new List<string>();
            try {
                using (System.IO.StreamReader file = new System.IO.StreamReader(Microsoft.Xna.Framework.TitleContainer.OpenStream("Content/SpriteSheetData/" + fileName + ".txt"))) {
                    while (!file.EndOfStream) {
                        string line = file.ReadLine();

                        // Split the string. Trim the results. Add to list.
                        string[] s = line.Split('=');
                        // The numbers must be separated by single spaces, because an empty piece
                        // would fail Int32.Parse.
                        string location = s[1].Trim();
                        string[] v = location.Split(' ');
                        Rectangle newRect = new Rectangle(Int32.Parse(v[0]), Int32.Parse(v[1]), Int32.Parse(v[2]), Int32.Parse(v[3]));
                        lineString.Add(s[0].Trim());
                        spriteSourceRectanglesOld.Add(s[0].Trim(), newRect);
                    }
                }
            } catch {
                Console.WriteLine("Error A345A in loading Recatable - filename = " + fileName);
            }
        }

        /// <summary>
        /// Draws the popup text centred at (640, 300) with a black copy offset by (2, 2). It also
        /// takes two display entries for the bar and the A button; Draw renders those in the same
        /// frame, because this runs before the display list loop.
        /// </summary>
        private void drawPopupSprite() {
            if (popUpText != "") {
                // With FrontToBack sorting the white text at depth .991 is drawn after, and so
                // above, the shadow at .95.
                this.spriteBatch.DrawString(this.myFontHeader, popUpText, new Vector2(640, 300), Color.White, 0, popUpTextOrigin, 1.0f, SpriteEffects.None, .991f);
                this.spriteBatch.DrawString(this.myFontHeader, popUpText, new Vector2(640, 300) + new Vector2(2, 2), Color.Black, 0, popUpTextOrigin, 1.0f, SpriteEffects.None, .95f);
                // Entries taken from the pool here are hidden again by resetDisplayList on the
                // next Update.
                d = spriteDM.getNextAvailableDisplay();
                d.position = new Vector2(415, 272);
                d.textureName = "UI";
                d.baseImageName = "MenuBarSelected";
                d.currentFrame = 0;
                d.depth = .901f;
                this.spriteBatch.DrawString(this.myFont, "Continue:", new Vector2(900, 340), Color.White, 0, popUpTextOrigin, 1.0f, SpriteEffects.None, .991f);
                this.spriteBatch.DrawString(this.myFont, "Continue:", new Vector2(900, 340) + new Vector2(2, 2), Color.Black, 0, popUpTextOrigin, 1.0f, SpriteEffects.None, .95f);
                d = spriteDM.getNextAvailableDisplay();
                d.position = new Vector2(825, 326);
                d.textureName = "UI";
                d.baseImageName = "UIButtonAS";
                d.currentFrame = 0;
                d.depth = .901f;
            }
        }
        /// <summary>
        /// Draws memorySprite, then each visible sprite text entry with a shadow offset by (2, 2);
        /// type 0 uses the header font, 1 the condensed font and 2 the default font.
        /// </summary>
        private void drawUISprite() {
            this.spriteBatch.DrawString(this.myFontCondensed, memorySprite.text, memorySprite.position, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .851f);

            foreach (CurrentDisplayManagers.spriteText st in currentDM.spriteTextList) {
                
                if (st.isDisplayed) {
                    // Entries of any other type are not drawn.
                    if (st.type == 0) {
                        //a few pixels to the bottom right
                        this.spriteBatch.DrawString(this.myFontHeader, st.text, st.position, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .851f);
                        this.spriteBatch.DrawString(this.myFontHeader, st.text, st.position + new Vector2(2, 2), Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .85f);
                    } else if (st.type == 1) {
                        this.spriteBatch.DrawString(this.myFontCondensed, st.text, st.position, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .851f);
                        this.spriteBatch.DrawString(this.myFontCondensed, st.text, st.position + new Vector2(2, 2), Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .85f);
                    } else if (st.type == 2) {
                        this.spriteBatch.DrawString(this.myFont, st.text, st.position, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .851f);
                        this.spriteBatch.DrawString(this.myFont, st.text, st.position + new Vector2(2, 2), Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .85f);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the video frame only while videoPlaying is set. Looping clips are always drawn.
        /// Other clips skip the first Draw after Play, clearing isFirstPlay, and afterwards are
        /// drawn, with GetTexture failures caught and logged.
        /// </summary>
        private void playVideo() {
            if (videoPlaying)
            if (videoIsLooping) {
                    videoTexture = videoPlayer.GetTexture();
                    spriteBatch.Draw(videoTexture, videoPosition, videoRect, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, videoOrder);
                } else if (!isFirstPlay) {
                    try {
                        videoTexture = videoPlayer.GetTexture();
                        spriteBatch.Draw(videoTexture, videoPosition, videoRect, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, videoOrder);
                    } catch {
                        Console.WriteLine("SOmething is amiss");
                    }
                } else  isFirstPlay=false;
        }

        /// <summary>
        /// Full 1280×720 source rectangle for the video frame.
        /// </summary>
        Rectangle videoRect = new Rectangle(0,0,1280, 720); 

        private bool isFinished = true;

        /// <summary>
        /// True when every line has finished animating, or when there are none. Each unfinished
        /// line is told to finish at once, so the next press can advance.
        /// </summary>
        private bool isFinishedDrawing() {
            isFinished = true;
            foreach (DisplayText sText in mySpriteText) {
                if (!sText.isFinishedDrawing) {
                    isFinished = false;
                    sText.finishAnimationNow = true;
                }
            }
            return isFinished;
        }

        private Rectangle displayRectangle = Rectangle.Empty;

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime) {
            // Clears to black before the sprite batch begins.
            GraphicsDevice.Clear(Color.Black);

            // Begin drawing text and sprites.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

            // Called before the IsActive check, so popup text is drawn even when the window is not
            // active. Because the batch sorts FrontToBack, depth values, not call order, decide
            // what ends up on top.
            drawPopupSprite();

            // UI text, conversation text, sprites and video are drawn only while the window is
            // active.
            if (IsActive) {
                drawUISprite();

                //runng text

                if (!delayTextDraw) {
                    // Lines are drawn in order, stopping after the first one still animating, so
                    // later lines appear only after earlier ones are complete.
                    foreach (DisplayText sText in mySpriteText) {
                        this.tempPosition = sText.position;
                        spriteBatch.DrawString(myFont, sText.getText(), sText.position, sText.color, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .994f);
                        this.tempPosition.X = this.tempPosition.X + 2;
                        this.tempPosition.Y = this.tempPosition.Y + 2;
                        spriteBatch.DrawString(myFont, sText.getText(), this.tempPosition, Color.Black, 0, Vector2.Zero, 1.0f, SpriteEffects.None, .992f);
                        this.tempPosition.X = this.tempPosition.X - 3;
                        this.tempPosition.Y = this.tempPosition.Y - 3;
                        // The shadow copy is drawn before this check, so the line that is still
                        // typing also gets its shadow.
                        if (!sText.isFinishedDrawing) {
                            break;
                        }
                    }
                }

                // Sprites with no width override are drawn whole; bar sprites with an override are
                // clipped to that width. The screen shake offset is added to every position.
                foreach (DisplayDataGameVersion d in spriteDM.displayList) {
                    if (d.isDisplayed && d.spriteWidthOverride == 0 && this.checkForValidTexture(d.textureName)) spriteBatch.Draw(this.getTexture(d.textureName), d.position + this.currentDM.screenShake.currentShake, this.spriteRDM.getSpriteRectangle(d.textureName, d.baseImageName, d.currentFrame), d.myColor, d.rotation, d.origin, d.scale, SpriteEffects.None, d.depth);
                    //width override for bars
                    else if (d.isDisplayed && d.textureName != "" && this.checkForValidTexture(d.textureName)) {
                        this.displayRectangle = this.spriteRDM.getSpriteRectangle(d.textureName, d.baseImageName, d.currentFrame);

                        // Example: a 200-pixel frame with override 120 draws 120 pixels; override
                        // 250 is wider than the frame, so all 200 are drawn.
                        if (d.spriteWidthOverride <= displayRectangle.Width) displayRectangle.Width = d.spriteWidthOverride;
                        spriteBatch.Draw(this.getTexture(d.textureName), d.position + this.currentDM.screenShake.currentShake, displayRectangle, d.myColor, d.rotation, d.origin, d.scale, SpriteEffects.None, d.depth);

                    }
                }
                playVideo();
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// A request to spawn particles of one type at a position and depth; currentDM adds these
        /// to effectList, and Update turns them into particles.
        /// </summary>
        public class effectListData {
            private StateEffectParticles _effectType;
            public StateEffectParticles effectType {
                get { return _effectType; }
                set { _effectType = value; }
            }

            private Vector2 _position;
            public Vector2 position {
                get { return _position; }
                set { _position = value; }
            }
            private float _depth;
            public float depth {
                get { return _depth; }
                set { _depth = value; }
            }
        }

        /// <summary>
        /// Update handles Explosions and SmokePlume; entries with Emitter match neither case and
        /// are discarded when the list is cleared.
        /// </summary>
        public enum StateEffectParticles { Explosions, SmokePlume, Emitter }


    }
}
