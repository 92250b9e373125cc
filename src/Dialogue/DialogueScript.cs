/*
 * Holds a script string fixed at construction and readable through Script, next to a public,
 * freely settable ScriptID.
 */
namespace MRPG.Dialogue
{
    public class DialogueScript
    {
        public int ScriptID;

        private string script;

        #region Accessors

        public string Script
        {
            get { return script; }
        }

        #endregion Accessors

        #region Constructors

        public DialogueScript(string t)
        {
            script = t;
        }

        #endregion Constructors

    }   //  End of the DialogueScript Class
}
