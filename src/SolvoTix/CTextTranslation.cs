/*
 * Keeps a UI text showing the current language's string for a key. The base class looks up the key
 * through CTranslation and passes the result to a subclass's SetText, and CTextTranslation writes
 * it into the Text component. It refreshes on enable, on start and whenever CTranslation raises
 * OnLanguageChanged, and stays subscribed only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix {
		public abstract class CTextMeshTranslationBase : MonoBehaviour
		{
				[Space(10)]
				public string key;
				private CTranslation translation;

				protected abstract void SetText(string text);

				#region Unity

				protected virtual void Awake()
				{
						translation = MonoSingletonPersistent<CTranslation>.Instance;
				}

				protected virtual void Start()
				{
						OnLanguageChanged(translation);
				}

				protected virtual void OnEnable()
				{
						translation.OnLanguageChanged += OnLanguageChanged;
						OnLanguageChanged(translation);
				}

				protected virtual void OnDisable()
				{
						translation.OnLanguageChanged -= OnLanguageChanged;
				}

				protected virtual void OnDestroy()
				{
						translation = null;
				}
				#endregion

				private void OnLanguageChanged(CTranslation trans)
				{
						string text = trans.GetText(key);

						// A null lookup leaves the current text as it is.
						if (text != null)
								SetText(text);
				}
		}

		public class CTextTranslation : CTextMeshTranslationBase
		{
				private Text _textComponent;

				private Text textComponent
				{
						get {
								if (_textComponent == null) {
										_textComponent = GetComponent<Text>();
								}

								return _textComponent;
						}
				}
				#region Methods
				protected override void SetText(string text)
				{
						if (text == null) {
								return;
						}

						textComponent.text = text;
				}
				#endregion
		}
}
