using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MRPG.Input;
using Microsoft.Xna.Framework.Input;

namespace MRPG.Dialogue
{
    /// <summary>
    /// Holds an entire sequences of dialogue actions between an AI and the player
    /// </summary>
    public class DialogueController : MRPGObject
    {
        /// <summary>
        /// Is the dialogue controller active and able to be interacted with
        /// </summary>
        public bool Active;

        /// <summary>
        /// List of Players who can interact with the dialogue
        /// </summary>
        public List<Player> AllowedInput;

        /// <summary>
        /// Setting CurrentDialogueSection keeps this within 0 to DialogueScripts.Count - 1.
        /// </summary>
        private int currentDialogueSection;

        /// <summary>
        /// List of DialogueScripts whose index matches the List for DialogueActions
        /// </summary>
        public List<DialogueScript> DialogueScripts;

        /// <summary>
        /// List of DialogueAction Lists whose index matches the List for DialogueScipt
        /// </summary>
        public List<List<DialogueAction>> DialogueActionsEnter;

        /// <summary>
        /// List of DialogueAction Lists whose index matches the List for DialogueScipt
        /// </summary>
        public List<List<DialogueAction>> DialogueActionsExit;

        /// <summary>
        /// List of DialogueAvatars available for the player to see
        /// </summary>
        public List<DialogueAvatar> DialogueAvatars;

        /// <summary>
        /// The layer to start and stop avatar displays
        /// </summary>
        public int DefaultAvatarLayer;

        /// <summary>
        /// Scenery objects to display on screen
        /// </summary>
        public List<DialogueSceneObject> DialogueScenery;

        /// <summary>
        /// List of windows with there own unique text
        /// </summary>
        public List<DialogueWindow> DialogueWindows;

        private int currentWindow;
        private bool showContinueButton;
        private bool printText;
        private int printSpeed;
        private int printAmount;
        private bool allowQuickPrint;
        private bool finishedPrinting;
        private int safetyTime;
        private int safetyCount;
        private bool allowQuickEnd;


        /// <summary>
        /// Index of the current DialogueSection
        /// </summary>
        public int CurrentDialogueSection
        {
            get
            {
                return currentDialogueSection;
            }
            set
            {
                // Out-of-range values are ignored silently, so the section stays unchanged and
                // nothing is thrown.
                if (value >= 0 && value < DialogueScripts.Count)
                {
                    currentDialogueSection = value;
                }
            }
        }

        /// <summary>
        /// Index of the current list of windows
        /// </summary>
        public int CurrentWindow
        {
            get
            {
                return currentWindow;
            }
            set
            {
                // 0 is always accepted, even when DialogueWindows is empty, so the index can be
                // reset before any windows are added.
                if ((value >= 0 && value < DialogueWindows.Count) || value == 0)
                {
                    currentWindow = value;
                }
            }
        }

        public bool ShowContinueButton
        {
            get
            {
                return showContinueButton;
            }
        }

        /// <summary>
        /// Create a new DialogueController object
        /// </summary>
        /// <param name="s">The scene to add this object to</param>
        /// <param name="dS">List of DialogueScripts</param>
        /// <param name="dAA">List of DialogueActions to process orderd by scripts on enter</param>
        /// <param name="dAZ">List of DialogueActions to process orderd by scripts on exit</param>
        /// <param name="pText">Whether or not dialogue will be printed out</param>
        /// <param name="pSpeed">Speed in which to print each letter, lower is faster</param>
        /// <param name="quickPrint">Allows the text to be printed out instantly</param>
        /// <param name="sTime">How long to wait before allow the player to advance</param>
        /// <param name="quickEnd">Whether or not to allow the player to advance after it's printed out</param>
        public DialogueController(Scene s, List<DialogueScript> dS, List<List<DialogueAction>> dAA, List<List<DialogueAction>> dAZ, bool pText, int pSpeed, bool quickPrint, int sTime, bool quickEnd)
        {
            Owner = s;
            Active = false;
            currentDialogueSection = 0;
            AllowedInput = new List<Player>();
            DialogueScripts = dS;
            DialogueActionsEnter = dAA;
            DialogueActionsExit = dAZ;
            DialogueAvatars = new List<DialogueAvatar>();
            printText = pText;
            printSpeed = pSpeed;
            allowQuickPrint = quickPrint;
            finishedPrinting = false;
            safetyTime = sTime;
            safetyCount = 0;
            DialogueWindows = new List<DialogueWindow>();
            currentWindow = 0;
            showContinueButton = false;
            DialogueScenery = new List<DialogueSceneObject>();
            allowQuickEnd = quickEnd;

            // Initialize runs last so it sees every field already set.
            Initialize();
        }

        /// <summary>
        /// Create a new DialogueController object
        /// </summary>
        /// <param name="s">The scene to add this object to</param>
        public DialogueController(Scene s)
            : this(s, new List<DialogueScript>(), new List<List<DialogueAction>>(), new List<List<DialogueAction>>(), true, 1, true, 20, false)
        {
        }

        /// <summary>
        /// Creates a list of DialogueActions for each DialogueAction
        /// </summary>
        public void CreateBlankActionSets()
        {
            // This appends one enter list and one exit list per script, so the indices only line
            // up with DialogueScripts if both action lists were empty beforehand.
            for (int i = 0; i < DialogueScripts.Count; i++)
            {
                DialogueActionsEnter.Add(new List<DialogueAction>());
                DialogueActionsExit.Add(new List<DialogueAction>());
            }
        }

        /// <summary>
        /// Clears and deletes information about the dialogue
        /// </summary>
        public void DeleteDialogue()
        {
            // Entries are set to null rather than removed, so list counts stay the same; both
            // action lists must be at least as long as DialogueScripts.
            for (int i = 0; i < DialogueScripts.Count; i++)
            {
                DialogueScripts[i] = null;
                DialogueActionsEnter[i] = null;
                DialogueActionsExit[i] = null;
            }
            for (int i = 0; i < DialogueAvatars.Count; i++)
            {
                if (DialogueAvatars[i] != null)
                {
                    DialogueAvatars[i].Visible = false;
                    // Objects are queued on Owner.objectsToRemove instead of being removed at
                    // once, and they are hidden so they stop drawing until then.
                    Owner.objectsToRemove.Add(DialogueAvatars[i]);
                }
            }
            for (int i = 0; i < DialogueWindows.Count; i++)
            {
                // Text and window are handled in separate try blocks, so a window with no text is
                // still queued for removal.
                try
                {
                    Owner.objectsToRemove.Add(DialogueWindows[i].text);
                    DialogueWindows[i].text.Visible = false;
                    DialogueWindows[i].text = null;
                }
                catch { }

                try
                {
                    Owner.objectsToRemove.Add(DialogueWindows[i]);
                    DialogueWindows[i].Visible = false;
                    DialogueWindows[i] = null;
                }
                catch { }
            }
            // The controller queues itself last, after everything it owns.
            Owner.objectsToRemove.Add(this);
        }

        /// <summary>
        /// Proccess information for DialogueController
        /// </summary>
        public override void Process()
        {
            if (Active == true)
            {
                // This is true if any allowed player pressed A; every player is checked even after
                // one has matched.
                bool act = false;
                foreach (Player p in AllowedInput)
                {
                    if (InputManager.ButtonPressed(Buttons.A, p.XboxPlayer) == true)
                    {
                        act = true;
                    }
                }

                // While the current window is still printing, the return below stops the same
                // press from also advancing the dialogue.
                if (printText == true && DialogueWindows[currentWindow].FinishedPrinting == false)
                {
                    if (allowQuickPrint == true)
                    {
                        showContinueButton = true;
                        if (act == true)
                        {
                            DialogueWindows[currentWindow].FinishPrinting();
                        }
                    }
                    else
                    {
                        showContinueButton = false;
                    }
                    return;
                }
                else
                {
                    // safetyCount counts Process calls after printing ends; with the default
                    // safetyTime of 20, the continue button appears on the 21st call.
                    if (safetyCount < safetyTime)
                    {
                        safetyCount ++;
                        showContinueButton = false;
                    }
                    else
                    {
                        showContinueButton = true;
                        if (act)
                        {
                            showContinueButton = false;
                            // The count is reset so the next section waits the full safety time
                            // again.
                            safetyCount = 0;
                            // Exit actions run before enter actions and may change
                            // CurrentDialogueSection, so the enter list is read afterwards and
                            // belongs to the new section.
                            foreach (DialogueAction d in DialogueActionsExit[CurrentDialogueSection])
                            {
                                d.Act();
                            }
                            // An exit action that deactivates the controller stops the enter
                            // actions from running.
                            if (Active)
                            {
                                foreach (DialogueAction d in DialogueActionsEnter[CurrentDialogueSection])
                                {
                                    d.Act();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
