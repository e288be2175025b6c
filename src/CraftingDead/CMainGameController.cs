/*
 * Main menu controller that, on Start, reports the first game start and a MainMenu screen view
 * through the persistent Google Analytics singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;
using UnityEngine.Serialization;

namespace CraftingDead
{
	public class CMainGameController : MonoSingleton<CMainGameController>
	{
		[Tooltip("Reference na hlavni menu manger")]
		public CMenuManager menuManager;

		private void Start()
		{
			MonoSingletonPersistent<CGoogleAnalytics>.GetInstance().FirstStartGameHit();
			MonoSingletonPersistent<CGoogleAnalytics>.GetInstance().SendScreenHit("MainMenu");
		}
	}
}
