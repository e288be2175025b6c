/*
 * Describes a block drawn from a prefab, loaded from Resources under Prefabs/, instead of from
 * atlas faces. CBlock instantiates a copy of that prefab for each placed block and positions it
 * under the chunk, so the base class's face and UV code is not used for it. The icon sprite is
 * fetched by the prefab name, and the use animation tilts the object 45 degrees about local X and
 * back.
 */
using UnityEngine;

namespace CraftingDead
{
    public class CGameObjectBlockData : CBlockDataBase
    {
        public CGameObjectBlockData(string pPrefabName, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f)
        {
            gameObject = Resources.Load<GameObject>("Prefabs/" + pPrefabName);
            endurance = pEndurance;
            hasEmptySpaces = pTransparent;
            isSolid = pIsSolid;
            range = pRange;
            // The prefab name doubles as the sprite key read by the sprite getter.
            spriteName = pPrefabName;
        }

        public GameObject gameObject { get; private set; }

        /// <summary>
        /// This is always the default Rect, so the texture getter asks the cache for that same
        /// rectangle for every prefab block.
        /// </summary>
        private Rect spriteRect
        {
            get
            {
                return default(Rect);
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
                    _sprite = CInGameController.Instance.spriteCache.GetSprite(spriteName);
                }

                return _sprite;
            }
        }

        public override void AnimateUsingObject(GameObject pGameObject, float pTime)
        {
            // The closure captures _rotation, so the return tween subtracts the 45 degrees from
            // the angles read at call time rather than from the current ones.
            Vector3 _rotation = pGameObject.transform.localEulerAngles;

            _rotation.x += 45f;
            LeanTween.rotateLocal(pGameObject, _rotation, pTime).setOnComplete(delegate
            {
                _rotation.x -= 45f;
                LeanTween.rotateLocal(pGameObject, _rotation, pTime);
            });
        }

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
        /// This is always tile (0,0). It only matters if base face builders are called for this
        /// data, which CBlock skips for prefab blocks.
        /// </summary>
        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            return new CPosition2(0, 0);
        }
    }
}
