namespace Renrebex.ColorSwitch.States.Dialogs
{
    public class MenuDialogStateData
    {
        /// <summary>
        /// True when the menu is opened while a game is in progress.
        /// </summary>
        public bool IsInGame;

        public MenuDialogStateData(bool isInGame)
        {
            IsInGame = isInGame;
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public string Tag 
        { 
            get 
            { 
                // This is the runtime type name, so a subclass reports its own name rather than
                // "MenuDialogStateData".
                return GetType().Name;
            } 
        }

        /// <summary>
        /// To the string.
        /// </summary>
        /// <returns>The string.</returns>
        public override string ToString ()
        {
            return string.Format ("[MenuDialogStateData: Tag={0}]", Tag);
        }
    }
}
