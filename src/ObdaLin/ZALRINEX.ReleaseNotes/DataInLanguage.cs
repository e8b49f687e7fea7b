/*
 * Holds one language's description text and link, turning null or whitespace-only input into an
 * empty string so readers never get null.
 */
namespace DradeRen.ZALRINEX.RealeaseNote
{
    public class DataInLanguage
    {
        string _description;
        string _link;

        public string Description
        {
            get
            {
                // The getter checks again because the second constructor stores its arguments
                // without checking them, so a null passed there still reads as an empty string.
                if (string.IsNullOrWhiteSpace(_description))
                    return "";
                else
                    return _description;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    _description = "";
                else
                    _description = value;
            }
        }

        public string Link
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_link))
                    return "";
                else
                    return _link;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    _link = "";
                else
                    _link = value;
            }
        }

        public DataInLanguage()
        {
            _description = "";
            _link = "";
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, so these defaults apply
        /// only when exactly one argument is given.
        /// </summary>
        public DataInLanguage(string desc = "", string link = "")
        {
            _description = desc;
            _link = link;
        }
    }
}
