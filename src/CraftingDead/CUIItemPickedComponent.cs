/*
 * A single pickup notice that fades out and then hides itself. PickedItem restarts it fully opaque
 * at its base height. Move shifts a visible notice by moveYPosition.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUIItemPickedComponent : CMonoBehaviour
    {
        [SerializeField]
        private Image image;
        [SerializeField]
        private Image itemImage;
        [SerializeField]
        private Text itemText;
        [SerializeField]
        private float fadeSpeed;
        [SerializeField]
        private float defaultYPosition;
        [SerializeField]
        private float moveYPosition;


        private void Update()
        {

            // Alpha is read from the background image and copied to all three parts, so they fade
            // together; with fadeSpeed 2 a notice lasts half a second.
            var color = this.image.color;
            color.a -= this.fadeSpeed * Time.deltaTime;

            if (color.a > 0)
            {
                this.image.color = color;
                this.itemImage.color = color;
                this.itemText.color = color;
            }
            else
            {
                // Deactivating stops Update until the next PickedItem.
                this.gameObject.SetActive(false);
            }

        }

        public void PickedItem(EBlockType pType)
        {
            this.itemImage.sprite = CConfigBlocks.GetBlockSprite(pType);

            this.image.color = Color.white;
            this.itemImage.color = Color.white;
            this.itemText.color = Color.white;

            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.defaultYPosition);
            this.gameObject.SetActive(true);
        }

        public void Move()
        {
            // Hidden notices keep their place; PickedItem resets the height anyway.
            if (this.gameObject.activeSelf)
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + this.moveYPosition);
            }
        }
    }
}
