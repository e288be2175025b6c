/*
 * Describes a block type textured from three atlas tiles: one for the top face, one for the
 * bottom, and one shared by every side face. The constructor stores these tiles with the
 * endurance, solidity, transparency and range fields inherited from CBlockDataBase. When the base
 * class builds a face, it asks TexturePosition which tile to map. The icon texture and sprite are
 * cut from the side tile and cached after the first request, and both animation overrides move the
 * object along local axes and tween it back.
 */
using UnityEngine;

namespace CraftingDead
{
    public class C3TexturesBlockData : CBlockDataBase
    {
        private CPosition2 upTex;
        private CPosition2 sideTex;
        private CPosition2 downTex;

        /// <summary>
        /// pTransparent is stored in hasEmptySpaces, which CBlock reads to decide whether faces
        /// next to this block stay visible.
        /// </summary>
        public C3TexturesBlockData(CPosition2 pUpTex, CPosition2 pSideTex, CPosition2 pDownTex, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f)
        {
            upTex = pUpTex;
            sideTex = pSideTex;
            downTex = pDownTex;
            endurance = pEndurance;
            isSolid = pIsSolid;
            hasEmptySpaces = pTransparent;
            range = pRange;
        }

        /// <summary>
        /// Area of the side tile in the atlas, in C_TILE_SIZE units: with T as C_TILE_SIZE, a side
        /// tile at (2,1) gives origin (2*T, 1*T) and a T by T size.
        /// </summary>
        private Rect spriteRect
        {
            get
            {
                Vector2 _pos = new Vector2(sideTex.x * CConfigBlocks.C_TILE_SIZE, sideTex.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(_pos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        public override Texture texture
        {
            get
            {
                // The texture is built from the cache only on first access; later reads return the
                // stored _texture.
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

        public override void AnimateUsingObject(GameObject pGameObject, float pTime)
        {
            AnimateMovingObject(pGameObject, new Vector3(0f, 0f, 0.3f), pTime);
        }

        /// <summary>
        /// Each non-zero axis of pVec gets its own tween out by that offset. On completion a second
        /// tween returns it to the value read at call time, so the motion lasts 2*pTime. Zero axes
        /// start no tween.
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
        /// Any direction other than Up or Down, Front and Back included, falls through to sideTex.
        /// </summary>
        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            switch (pDirection)
            {
                case EDirection.Up:
                    return upTex;
                case EDirection.Down:
                    return downTex;
            }

            return sideTex;
        }
    }
}
