using UnityEngine;

namespace CraftingDead {
    /// <summary>
    /// Provides data for a block with two square textures, one front texture that covers the north side
    /// and one other texture that covers all other sides. It is used objects having specific
    /// orientation such as the game table.
    /// </summary>
    public class C2TexturesBlockData : CBlockDataBase {

        /// <summary>
        /// Atlas cell used only on the face that TexturePosition receives as Front.
        /// </summary>
        private CPosition2 frontTex;
        /// <summary>
        /// Atlas cell used on every other face.
        /// </summary>
        private CPosition2 otherTex;

        /// <summary>
        /// Initiates a new instance of type <see cref="C2TexturesBlockData"/> 
        /// by specifying the texture position for the front and sides in the texture atlas, block endurance, if the block is solid
        /// if it has empty space to see through and if it can be selected from farther away than the defualt 3 m 
        /// </summary>
        /// <param name="pFrontTex">A grid position that marks the location of the square texture for the sprite in the spirte atlas for the front side.</param>
        /// <param name="pOtherTex">A grid position that marks the location of the square texture for the sprite in the spirte atlas for all sides but the front.</param>
        /// <param name="pEndurance">The amonut of hitpoints the block has before it is completely destoyed.</param>
        /// <param name="pIsSolid">Determines if the objects can be walked through or not.</param>
        /// <param name="pTransparent">If true, the block can be seen through. That layer should be rendered last and is considered not to have a collider.</param>
        /// <param name="pRange">How far, in meters, the block can be selected fro, making the cube cursor appear. Use 3 for normal blocks and 5 for bush blocks</param>
        public C2TexturesBlockData(CPosition2 pFrontTex, CPosition2 pOtherTex, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f) {
            frontTex = pFrontTex;
            otherTex = pOtherTex;
            endurance = pEndurance;
            isSolid = pIsSolid;
            hasEmptySpaces = pTransparent;
            range = pRange;
        }

        /// <summary>
        /// The inventory icon and texture are taken from the front cell, not the side cell. On the
        /// 16 by 16 grid each cell is 0.0625 wide.
        /// </summary>
        Rect spriteRect {
            get {
                Vector2 spritePos = new Vector2(frontTex.x * CConfigBlocks.C_TILE_SIZE, frontTex.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(spritePos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        public override Texture texture {
            get {
                // Cached on first access; CInGameController.Instance must already be set.
                if (_texture == null) {
                    _texture = CInGameController.Instance.spriteCache.GetTexture(spriteRect);
                }
                return _texture;
            }
        }

        public override Sprite sprite {
            get {
                if (_sprite == null) {
                    _sprite = CInGameController.Instance.spriteCache.GetSprite(spriteRect);
                }
                return _sprite;
            }
        }

        public override void AnimateUsingObject(GameObject pGameObject, float pTime) {
            AnimateMovingObject(pGameObject, new Vector3(0, 0, 0.3f), pTime);
        }

        /// <summary>
        /// Nudges out along each nonzero axis and back again, with each leg lasting pTime. The home
        /// position is read when the call is made.
        /// </summary>
        public override void AnimateMovingObject(GameObject pGameObject, Vector3 pVec, float pTime) {
            
            Vector3 startPos = pGameObject.transform.localPosition;
            if (pVec.x != 0) {
                float x = startPos.x;
                LeanTween.moveLocalX(pGameObject, x + pVec.x, pTime).setOnComplete(() => {
                    LeanTween.moveLocalX(pGameObject, x, pTime);
                });
            }
            if (pVec.y != 0) {
                float y = startPos.y;
                LeanTween.moveLocalY(pGameObject, y + pVec.y, pTime).setOnComplete(() => {
                    LeanTween.moveLocalY(pGameObject, y, pTime);
                });
            }
            if (pVec.z != 0) {
                float z = startPos.z;
                LeanTween.moveLocalZ(pGameObject, z + pVec.z, pTime).setOnComplete(() => {
                    LeanTween.moveLocalZ(pGameObject, z, pTime);
                });
            }
        }

        protected override CPosition2 TexturePosition(EDirection pDirection) {
            // Only Front maps to frontTex. Back, Left, Right, Up and Down all use otherTex.
            if (pDirection == EDirection.Front) return frontTex;
            return otherTex;
        }
    }
}
