/*
 * Provides localized strings from per-language text resources, with English as the fallback.
 * CTranslation is a persistent singleton that, when loaded, maps the system language to a code,
 * loads the English table and the current language table, and answers lookups from the current
 * table first and the English one second. CTranslationData parses a resource under Localizations
 * into a key-to-text dictionary, skipping lines that don't match the quoted key, comment and value
 * format. Formatted lookups require the key to exist in the English table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;



namespace SolvoTix {    

	/// <summary>
	/// Translation
	/// </summary>

	public class CTranslation : MonoSingletonPersistent<CTranslation>
	{
		public string CurrentLanguage { get; private set; }

		private string systemLanguage;
		private CTranslationData defaultTranslationData;
		private CTranslationData translationData;
		private bool inited;
		public event System.Action<CTranslation> OnLanguageChanged;
	

		public override void OnLoaded()
		{
			base.OnLoaded();

			Init();			
		}

		void Init()
		{
			// Makes the loading run only once even if OnLoaded is called again.
			if (inited) return;
			inited = true;
			AssignLanguageFromSystem();

			defaultTranslationData = new CTranslationData();
			defaultTranslationData.Load("en");
			// Null selects the language detected above.
			SetLanguage(null);
		}


		public void SetLanguage(string lang)
		{	
			// Builds a new table and does not raise OnLanguageChanged, unlike ChangeLanguage.
			CurrentLanguage = lang == null ? systemLanguage : lang;
			translationData = new CTranslationData();
			translationData.Load(CurrentLanguage);
		}

		void AssignLanguageFromSystem()
		{
			// Any language without a case uses English, and several languages share another
			// language's code.
			switch (Application.systemLanguage) {
				default:
					systemLanguage = "en";
					break;
				case SystemLanguage.Czech:
					systemLanguage = "cs";
					break;
				case SystemLanguage.Slovak:
					systemLanguage = "cs";
					break;
				case SystemLanguage.German:
					systemLanguage = "de";
					break;
				case SystemLanguage.Russian:
					systemLanguage = "ru";
					break;
				case SystemLanguage.Spanish:
					systemLanguage = "es";
					break;
				case SystemLanguage.Portuguese:
					systemLanguage = "br";
					break;
				case SystemLanguage.French:
					systemLanguage = "fr";
					break;	
				case SystemLanguage.Chinese:
					systemLanguage = "zh";
					break;	
				case SystemLanguage.Vietnamese:
					systemLanguage = "zh";
					break;	
				case SystemLanguage.Japanese:
					systemLanguage = "jp";
					break;	
				case SystemLanguage.Italian:
					systemLanguage = "it";
					break;				
			}
		}

		public bool KeyExists(string key)
		{					
			// Checks only the English table, so a key found only in another language counts as
			// missing.
			return defaultTranslationData.KeyExists(key);
		}

		public string GetText(string key)
		{			
            string text = null;
            if (translationData != null)
                text = translationData.GetText(key);
			// An empty or new-flagged entry in the current language falls back to English; a key
			// in neither table gives null.
			if (string.IsNullOrEmpty(text)) {
				text = defaultTranslationData.GetText(key);
			}						

			return text;
		}

		public string GetText(string key, params object[] args)
		{		
			if (string.IsNullOrEmpty(key)) {		
				return null;
			}

			// Returns null for a key missing from English even if the current language has it.
			if (!KeyExists(key)) {			
				return null;
			}

			string text = GetText(key);
			// string.Format throws FormatException when the text refers to more arguments than
			// were given.
			return text == null ? null : string.Format(text, args);
		}

		public void ChangeLanguage(string lang)
		{
			CurrentLanguage = lang;
			// Reloads the existing table in place; if the resource is missing, Load leaves the
			// previous entries while CurrentLanguage already names the new language.
			translationData.Load(lang);

			if (OnLanguageChanged != null) {
				OnLanguageChanged(this);
			}
		}

        public List<string> GetSuppotedLanguages()
        {
            List<string> supportedLanguages = new List<string>();
            // Each line of the Localizations/build resource becomes one entry; a missing resource
            // gives null rather than an empty list.
            TextAsset supportedLanguageAsset = Resources.Load<TextAsset>("Localizations/build");
            if (supportedLanguageAsset == null)
                return null;

            using (StringReader content = new StringReader(supportedLanguageAsset.text))
            {
                string line;
                while((line = content.ReadLine()) != null)
                    supportedLanguages.Add(line);
            }
            return supportedLanguages;
        }

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Drops subscribers and both tables so the destroyed singleton holds no references.
			OnLanguageChanged = null;

			if (defaultTranslationData != null) {
				defaultTranslationData.Clear();
				defaultTranslationData = null;
			}

			if (translationData != null) {
				translationData.Clear();
				translationData = null;
			}
		}
	}


	/// <summary>
	/// Translation data.
	/// </summary>

	public class CTranslationData {
	
		/// <summary>
		/// One parsed entry: the display text with escaped line breaks expanded, and its flags.
		/// </summary>
		public struct TranslationValue
		{
			public string text;			
			public TranslationFlags flag;
		}

		/// <summary>
		/// Values are bits; a parsed entry starts with flag 0 and can gain only isNew.
		/// </summary>
		public enum TranslationFlags
		{
			none = 0x0001,// no flags
			isNew = 0x0002,// new translation			
		}

		Dictionary<string, TranslationValue> data = new Dictionary<string, TranslationValue>();
		string currentLang = "en";

		public CTranslationData()
		{
			
		}

		public CTranslationData(string lang)
		{
			Load(lang);
		}

		public void Load(string lang)
		{
			currentLang = lang;
			// Loads the TextAsset named by the language code from Resources/Localizations; a
			// missing file returns before Parse, so the current entries stay.
			TextAsset file = Resources.Load<TextAsset>("Localizations/" + lang);			
			if (file == null)
				return;

			Parse(file.text);
			file = null;
		}

		void Parse(string txt)
		{
			data.Clear();

			// A line must be "key":"comment":"value" exactly, with no quotes inside any part and a
			// non-empty key and value; for example "title":"":"Hello" gives key title and text
			// Hello.
			Regex r = new Regex("^\"(?<key>[^\"]+)\":\"(?<comment>[^\"]*)\":\"(?<value>[^\"]+)\"$");

			using (StringReader reader = new StringReader(txt)) {
				string line;
				while ((line = reader.ReadLine()) != null) {

					Match m = r.Match(line);					
					if (m.Success) {
						TranslationValue value = new TranslationValue();
						value.text = m.Groups["value"].Value;
						// Turns the two-character sequence backslash n into a real line break.
						value.text = value.text.Replace("\\n", "\n");

						// Entries containing <new> are kept, but GetText treats them as absent, so
						// lookups fall back to English.
						if (value.text.IndexOf("<new>") != -1) {
							value.flag |= TranslationFlags.isNew;
						}

						// Dictionary.Add throws ArgumentException on a repeated key, which ends
						// the parse partway.
						data.Add(m.Groups["key"].Value, value);
					}					
				}
			}

			r = null;
		}

		public bool KeyExists(string key)
		{
			if (string.IsNullOrEmpty(key)){
				return false;
			}

			return data.ContainsKey(key);
		}

		public string GetText(string key)
		{
			if (!KeyExists(key)) return null;
			if (HasFlag(key, TranslationFlags.isNew)) return null;

			return data[key].text;			
		}

		bool HasFlag(string key, TranslationFlags flag)
		{
			if (!KeyExists(key)) return false;						
			// True only when every bit of flag is set on the entry.
			return ((data[key].flag & flag) == flag);			
		}

		public void Clear()
		{
			data.Clear();			
		}
	}
}
