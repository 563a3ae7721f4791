using System.IO;

namespace CMS.TranslationServices
{
    /// <summary>
    /// Base of the machine translation services: translation, language detection and speech for a site.
    /// </summary>
    public abstract class AbstractMachineTranslationService
    {
        /// <summary>
        /// Name of the site whose settings (credentials) the service uses.
        /// </summary>
        public string SiteName
        {
            get;
            set;
        }


        /// <summary>
        /// Returns translation for a specified piece of text between two languages.
        /// </summary>
        /// <param name="text">Text to be translated</param>
        /// <param name="sourceLang">Source language</param>
        /// <param name="targetLang">Target language</param>
        public abstract string Translate(string text, string sourceLang, string targetLang);


        /// <summary>
        /// Detects a language of a specified text.
        /// </summary>
        /// <param name="text">Text for language detection</param>
        public abstract string Detect(string text);


        /// <summary>
        /// Returns a stream with the text spoken in the language.
        /// </summary>
        /// <param name="text">Text to vocalize</param>
        /// <param name="lang">Language</param>
        public abstract Stream Speak(string text, string lang);


        /// <summary>
        /// Indicates if the service is available.
        /// </summary>
        public abstract bool IsAvailable();
    }
}
