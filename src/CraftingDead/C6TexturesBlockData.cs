/*
 * Describes a block type with a separate atlas tile for every face, plus an extra tile used only
 * for its icon. The constructor records the six face tiles, the icon tile and the endurance,
 * solidity, transparency and range values. The base class's face builders look up each face's tile
 * through TexturePosition. The texture and sprite getters cut spriteTex out of the atlas and cache
 * it after the first request, and the two animation overrides tween the object away along local
 * axes and back.
 */
using UnityEngine;

namespace CraftingDead
{
    public class C6TexturesBlockData : CBlockDataBase
    {
        private CPosition2 upTex;
        private CPosition2 downTex;
        private CPosition2 frontTex;
        private CPosition2 backTex;
        private CPosition2 rightTex;
        private CPosition2 leftTex;
        private CPosition2 spriteTex;

        /// <summary>
        /// Left is taken before Right here, although the fields are declared with right first; the
        /// assignments below match by name, not by position.
        /// </summary>
        public C6TexturesBlockData(CPosition2 pUpTex, CPosition2 pDownTex, CPosition2 pFrontTex, CPosition2 pBackTex, CPosition2 pLeftTex, CPosition2 pRightTex, CPosition2 pSpriteTex, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f)
        {
            upTex = pUpTex;
            downTex = pDownTex;
            frontTex = pFrontTex;
            backTex = pBackTex;
            leftTex = pLeftTex;
            rightTex = pRightTex;
            spriteTex = pSpriteTex;
            endurance = pEndurance;
            isSolid = pIsSolid;
            hasEmptySpaces = pTransparent;
            range = pRange;
        }

        /// <summary>
        /// Uses spriteTex rather than any face tile, so the icon can differ from every face of the
        /// placed block.
        /// </summary>
        private Rect spriteRect
        {
            get
            {
                Vector2 _pos = new Vector2(spriteTex.x * CConfigBlocks.C_TILE_SIZE, spriteTex.y * CConfigBlocks.C_TILE_SIZE);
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

        public override void AnimateUsingObject(GameObject pGameObject, float pTime)
        {
            AnimateMovingObject(pGameObject, new Vector3(0f, 0f, 0.3f), pTime);
        }

        /// <summary>
        /// Each non-zero axis starts its own outbound tween from the position read at call time and
        /// returns to it on completion. With pVec (0.2, 0, 0.3), two independent tween pairs run,
        /// one on X and one on Z.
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
        /// Every named direction maps to its own tile, and there is no fallback side tile. A
        /// direction outside these six yields default(CPosition2).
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
                case EDirection.Back:
                    return backTex;
                case EDirection.Left:
                    return leftTex;
                case EDirection.Right:
                    return rightTex;
            }

            return default(CPosition2);
        }
    }
}
