/*
 * Groups the French, Dutch and English DataInLanguage values of one text and is used both for each
 * release note and for the licence agreement. The property getters hand back a new empty value for
 * a null field. GetLanguage and GetValuesAsString instead first fill null fields in place via
 * InitNullValue and then return the stored objects.
 */
using System;

namespace DradeRen.ZALRINEX.RealeaseNote
{
    public class TextInLanguage
    {
        DataInLanguage _fr;
        DataInLanguage _nl;
        DataInLanguage _en;

        public DataInLanguage Fr
        {
            get
            {
                if (_fr == null)
                    return new DataInLanguage();
                else
                    return _fr;
            }
            set
            {
                if (value == null)
                    _fr = new DataInLanguage();
                else
                    _fr = value;
            }
        }

        public DataInLanguage Nl
        {
            get
            {
                if (_nl == null)
                    return new DataInLanguage();
                else
                    return _nl;
            }
            set
            {
                if (value == null)
                    _nl = new DataInLanguage();
                else
                    _nl = value;
            }
        }

        public DataInLanguage En
        {
            get
            {
                if (_en == null)
                    return new DataInLanguage();
                else
                    return _en;
            }
            set
            {
                if (value == null)
                    _en = new DataInLanguage();
                else
                    _en = value;
            }
        }
        
        public TextInLanguage()
        {
            _fr = new DataInLanguage();
            _nl = new DataInLanguage();
            _en = new DataInLanguage();
        }

        /// <summary>
        /// Arguments are stored as given, including null; the null handling in the getters and in
        /// InitNullValue covers that case.
        /// </summary>
        public TextInLanguage(DataInLanguage fr, DataInLanguage nl, DataInLanguage en)
        {
            _fr = fr;
            _nl = nl;
            _en = en;
        }

        public void Update(DataInLanguage fr, DataInLanguage nl, DataInLanguage en)
        {
            _fr = fr;
            _nl = nl;
            _en = en;
        }

        void InitNullValue()
        {
            if (_fr == null)
                _fr = new DataInLanguage();
            if (_nl == null)
                _nl = new DataInLanguage();
            if (_en == null)
                _en = new DataInLanguage();
        }

        public DataInLanguage GetLanguage(string lang)
        {
            InitNullValue(); 
            // Matching is case-insensitive on a single letter: "F" returns the French value, "n"
            // the Dutch and "e" the English. Any other string, including "fr", gives a new empty
            // value, and a null lang throws from ToLower.
            switch (lang.ToLower())
            {
                case "f": return _fr;
                case "n": return _nl;
                case "e": return _en;
                default: return new DataInLanguage() ;
            }
        }

        public string GetValuesAsString()
        {
            InitNullValue(); 
            // This exact text feeds ReleaseNoteFile.CreateKey, so changing the format or the field
            // order changes every computed key and makes previously saved files fail validation.
            return string.Format("fr: {0} - link: {1} \\ nl = {2} - link {3} \\ en: {4} - link: {5} ", _fr.Description, _fr.Link, _nl.Description, _nl.Link, _en.Description, _en.Link);
        }
    }
}
