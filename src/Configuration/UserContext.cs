namespace Beldevo.Year_2020_Rep.Configuration
{
    /// <summary>
    /// The host program's current settings: the report year it works on and the paper types the
    /// print configuration loaded. The host sets the year.
    /// </summary>
    public class UserContext
    {
        private static readonly UserContext _Instance = new UserContext();

        private UserContext()
        {
        }

        public static UserContext Instance
        {
            get { return _Instance; }
        }

        public int CurrentYear { get; set; }

        public string HorizontalPaperType { get; set; }

        public string VerticalPaperType { get; set; }
    }
}
