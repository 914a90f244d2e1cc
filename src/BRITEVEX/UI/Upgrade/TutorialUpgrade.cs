/*
 * Shows and hides an upgrade tutorial panel; skipping sets Perloader.ins.Tutorials[4] to 1, then
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BRITEVEX.UI.Upgrade{
	public class TutorialUpgrade : MonoBehaviour {

        [SerializeField] Button btnSkip;
		// Use this for initialization
		void Start () {
			btnSkip.onClick.AddListener(OnSkip);
		}
		
		void OnSkip () {
			Perloader.ins.Tutorials[4] = 1;
			Hide();
		}

		public void Hide () {
			gameObject.SetActive(false);
		}

		public void Show () {
			gameObject.SetActive(true);
		}
	}
}
