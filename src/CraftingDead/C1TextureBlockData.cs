using UnityEngine;

namespace CraftingDead {
    /// <summary>
    /// Provides data for a block with one square texture that is used for all six sides of the block.
    /// It is used mostly for terrain but can also solid and non solid objects.
    /// </summary>
    public class C1TextureBlockData : CBlockDataBase {

        /// <summary>
        /// A single atlas cell for all six faces. The faces themselves are built by the base class.
        /// </summary>
        private CPosition2 texPos;

        /// <summary>
        /// Initiates a new instance of type <see cref="C1TextureBlockData"/> 
        /// by specifying the texture position in the texture atlas, block endurance, if the block is solid
        /// if it has empty space to see through and if it can be selected from farther away than the defualt 3 m 
        /// </summary>
        /// <param name="pTexPos">A grid position that marks the location of the square texture for the sprite in the spirte atlas.</param>
        /// <param name="pEndurance">The amonut of hitpoints the block has before it is completely destoyed.</param>
        /// <param name="pIsSolid">Determines if the objects can be walked through or not.</param>
        /// <param name="pTransparent">If true, the block can be seen through. That layer should be rendered last and is considered not to have a collider.</param>
        /// <param name="pRange">How far, in meters, the block can be selected fro, making the cube cursor appear. Use 3 for normal blocks and 5 for bush blocks</param>
        public C1TextureBlockData(CPosition2 pTexPos, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f) {
            this.texPos = pTexPos;
            this.endurance = pEndurance;
            this.isSolid = pIsSolid;
            this.hasEmptySpaces = pTransparent;
            this.range = pRange;
        }

        /// <summary>
        /// 16 by 16 atlas: cell (x, y) starts at UV (x * 0.0625, y * 0.0625). For example, (5, 1)
        /// starts at (0.3125, 0.0625).
        /// </summary>
        Rect spriteRect {
            get {
                Vector2 spritePos = new Vector2(texPos.x * CConfigBlocks.C_TILE_SIZE, texPos.y * CConfigBlocks.C_TILE_SIZE);               
                return new Rect(spritePos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        public override Texture texture {
            get {
                // Lazy, one-time lookup in the shared sprite cache; CInGameController.Instance
                // must already be set.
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
        /// Each nonzero axis of pVec gets an out tween and a return tween chained on completion,
        /// for a total of 2 * pTime. Axes left at zero stay where they are.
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

        /// <summary>
        /// Every direction gets the same cell, so this method ignores pDirection.
        /// </summary>
        protected override CPosition2 TexturePosition(EDirection pDirection) {
            return texPos;
        }

    }
}
