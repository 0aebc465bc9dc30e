// Stand-in for the console's sign-in service and Guide (Microsoft.Xna.Framework.GamerServices),
// which MonoGame does not have. Every player is a signed-in local profile. The game stays in
// trial mode (unpaid) and the marketplace sells nothing. A message box is printed on the console
// and answered with the button's number key in the game window (Escape dismisses it).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public static class Guide
    {
        private static bool isTrialMode = true;
        private static CompletedAsyncResult openBox;
        private static AsyncCallback openBoxCallback;
        private static int openBoxButtons;

        public static bool IsTrialMode { get { return isTrialMode; } }

        public static bool IsVisible { get { return openBox != null; } }

        /// <summary>
        /// For tests only: the stand-in never leaves trial mode by itself.
        /// </summary>
        internal static void setTrialModeForTest(bool trialMode)
        {
            isTrialMode = trialMode;
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text,
            IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            if (openBox != null) throw new InvalidOperationException("A message box is already open.");
            List<string> buttonList = buttons.ToList();
            Console.WriteLine("[Guide] " + title + ": " + text);
            for (int i = 0; i < buttonList.Count; i++) Console.WriteLine("[Guide]   " + (i + 1) + " = " + buttonList[i]);
            openBox = new CompletedAsyncResult(state);
            openBoxCallback = callback;
            openBoxButtons = buttonList.Count;
            return openBox;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((CompletedAsyncResult)result).answer;
        }

        /// <summary>
        /// Closes the open box with the button of this index, or null when it is dismissed, and
        /// runs the game's callback.
        /// </summary>
        internal static void answerMessageBox(int? button)
        {
            if (openBox == null || (button.HasValue && (button < 0 || button >= openBoxButtons))) return;
            CompletedAsyncResult box = openBox;
            AsyncCallback callback = openBoxCallback;
            openBox = null;
            openBoxCallback = null;
            box.complete(button, false);
            if (callback != null) callback(box);
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] Marketplace: this stand-in sells nothing; the game stays in trial mode.");
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Console.WriteLine("[Guide] Sign-in: every player is already signed in to a local profile.");
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return true; } }
    }

    public class SignedInGamer
    {
        private readonly GamerPrivileges privileges = new GamerPrivileges();

        public PlayerIndex PlayerIndex { get; internal set; }
        public GamerPrivileges Privileges { get { return privileges; } }
    }

    public class SignedInGamerCollection
    {
        private readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                if (gamers[(int)index] == null) gamers[(int)index] = new SignedInGamer { PlayerIndex = index };
                return gamers[(int)index];
            }
        }
    }

    public static class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    /// <summary>
    /// Runs the stand-ins' work once a frame: the answer to an open message box, and the keyboard's
    /// state handed to the virtual controller.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        private KeyboardState previousKeys;

        public GamerServicesComponent(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            if (Guide.IsVisible)
            {
                if (keys.IsKeyDown(Keys.Escape) && !previousKeys.IsKeyDown(Keys.Escape)) Guide.answerMessageBox(null);
                for (int i = 0; i < 9; i++)
                {
                    Keys key = Keys.D1 + i;
                    if (keys.IsKeyDown(key) && !previousKeys.IsKeyDown(key)) Guide.answerMessageBox(i);
                }
            }
            previousKeys = keys;
            VirtualGamePad.update(keys);
            base.Update(gameTime);
        }
    }
}
