/*
 * Describes a block type textured from four atlas tiles: top, bottom, front, and one tile shared
 * by the remaining side faces. The constructor stores these tiles with the endurance, solidity,
 * transparency and range fields from CBlockDataBase. Face builders in the base class ask
 * TexturePosition for each face's tile. The icon texture and sprite are taken from the front tile
 * and cached on first use, and the animations push the object along local axes and tween it back.
 */
using UnityEngine;

namespace CraftingDead
{
    public class C4TexturesBlockData : CBlockDataBase
    {
        private CPosition2 upTex;
        private CPosition2 downTex;
        private CPosition2 frontTex;
        private CPosition2 sideTex;

        /// <summary>
        /// Note the argument order: down comes before front and side here, while the three-tile
        /// constructor takes side before down.
        /// </summary>
        public C4TexturesBlockData(CPosition2 pUpTex, CPosition2 pDownTex, CPosition2 pFrontTex, CPosition2 pSideTex, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f)
        {
            upTex = pUpTex;
            downTex = pDownTex;
            frontTex = pFrontTex;
            sideTex = pSideTex;
            endurance = pEndurance;
            isSolid = pIsSolid;
            hasEmptySpaces = pTransparent;
            range = pRange;
        }

        /// <summary>
        /// This is the area of the front tile in C_TILE_SIZE units, so the inventory icon shows the
        /// block's front rather than its sides.
        /// </summary>
        private Rect spriteRect
        {
            get
            {
                Vector2 _pos = new Vector2(frontTex.x * CConfigBlocks.C_TILE_SIZE, frontTex.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(_pos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        public override Texture texture
        {
            get
            {
                if (_texture == null)
                {
                    _texture = CInGameController.Instance.spriteCache.GetTexture(spriteRect);
                }

                return _texture;
            }
        }

        public override Sprite sprite
        {
            get
            {
                if (_sprite == null)
                {
                    _sprite = CInGameController.Instance.spriteCache.GetSprite(spriteRect);
                }

                return _sprite;
            }
        }

        /// <summary>
        /// The use animation nudges the object 0.3 along local Z and back, each leg taking pTime.
        /// </summary>
        public override void AnimateUsingObject(GameObject pGameObject, float pTime)
        {
            AnimateMovingObject(pGameObject, new Vector3(0f, 0f, 0.3f), pTime);
        }

        /// <summary>
        /// Each non-zero component gets an out-and-back tween pair starting from the local position
        /// read now; zero components start no tween.
        /// </summary>
        public override void AnimateMovingObject(GameObject pGameObject, Vector3 pVec, float pTime)
        {
            Vector3 _originalPosition = pGameObject.transform.localPosition;

            if (pVec.x != 0f)
            {
                float _original = _originalPosition.x;
                LeanTween.moveLocalX(pGameObject, _original + pVec.x, pTime).setOnComplete(delegate
                {
                    LeanTween.moveLocalX(pGameObject, _original, pTime);
                });
            }

            if (pVec.y != 0f)
            {
                float _original = _originalPosition.y;
                LeanTween.moveLocalY(pGameObject, _original + pVec.y, pTime).setOnComplete(delegate
                {
                    LeanTween.moveLocalY(pGameObject, _original, pTime);
                });
            }

            if (pVec.z != 0f)
            {
                float _original = _originalPosition.z;
                LeanTween.moveLocalZ(pGameObject, _original + pVec.z, pTime).setOnComplete(delegate
                {
                    LeanTween.moveLocalZ(pGameObject, _original, pTime);
                });
            }
        }

        /// <summary>
        /// Only Up, Down and Front have their own tiles; Back, Left, Right and any other value
        /// return sideTex. By default the base class passes Front when building North faces, so the
        /// +z face shows frontTex.
        /// </summary>
        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            switch (pDirection)
            {
                case EDirection.Up:
                    return upTex;
                case EDirection.Down:
                    return downTex;
                case EDirection.Front:
                    return frontTex;
            }

            return sideTex;
        }
    }
}
