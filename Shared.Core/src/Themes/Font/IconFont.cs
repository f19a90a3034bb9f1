namespace Shared.Core.Themes.Font
{
    public class IconFont
    {
        /// <summary>
        /// The constructor does nothing; every glyph is a static field, read as IconFont.Name
        /// without an instance.
        /// </summary>
        public IconFont()
        {
        }

        /// <summary>
        /// Static and assignable, so a value set at runtime replaces the glyph for every later
        /// reader.
        /// </summary>
        public static string InProgress = "\ue936";
        public static string CircleActive = "\ue9a3";
        public static string CirclePending = "\ue995";
        public static string InReview = "\ue983";
        public static string Expired = "\ue933";
        public static string ChargebackFilled = "\ue93d";
        public static string Recurring = "\ue94b";
        public static string VoidedCheck = "\ue978";

        /// <summary>
        /// Kept as strings, so each value can be assigned wherever text is expected and drawn by
        /// whichever font that text uses.
        /// </summary>
        public static string BankCheck = "\ue911";
        public static string BatchFile = "\ue998";
        public static string CircleXFilled = "\ue95f";
        public static string CheckFilled = "\ue966";
        public static string ApprovedEmpty = "\ue92c";
        public static string Approved = "\ue923";
        public static string Denied = "\ue922";
        public static string Circle = "\ue926";
        public static string Addition = "\ue90c";
        public static string Search = "\ue95c";
        public static string Information = "\ue937";
        public static string InformationFilled = "\ue965";
        public static string Checked = "\ue94d";
        public static string Unchecked = "\ue94e";
        public static string Down = "\ue958";
        public static string DecisionClock = "\ue989";
        public static string Right = "\ue957";
        public static string Left = "\ue956";
        public static string Padlock = "\ue92b";
        public static string Locked = "\ue91f";
        public static string UnLocked = "\ue920";
        public static string CircleX = "\ue962";
        public static string Edit = "\ue968";
        public static string CircleAlert = "\ue90e";
        public static string Close = "\ue952";
        public static string Camera = "\ue910";
        public static string Refresh = "\ue93f";
    }
}
