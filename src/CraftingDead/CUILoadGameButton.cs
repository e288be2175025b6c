/*
 * One saved-world button: it shows the world name and, on click, asks CCraftingDead to load that
 * world before loading the game scene.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUILoadGameButton : CMonoBehaviour
    {
        [SerializeField]
        private Text worldNameText;

        public void SetWorld(string pWorldName)
        {
            worldNameText.text = pWorldName;
        }

        public void ButtonClick()
        {
            MonoSingletonPersistent<CCraftingDead>.GetInstance().LoadGame(worldNameText.text);
            MonoSingletonPersistent<CCraftingDead>.Instance.LoadGameScene();
        }
    }
}
