/*
 * Represents one placed block inside a chunk, pairing the block type's shared data from
 * CConfigBlocks with its chunk-local coordinates, facing and its own damage state. Prefab-backed
 * blocks get an instantiated game object, which SetBlockData parents under the chunk instead of
 * adding faces. Other blocks write their visible faces into the chunk's MeshData, skipping faces
 * hidden by neighbours, and non-solid ones also add a trigger collider to the chunk. When the
 * CDamageHandler reports death, the chunk is asked to remove the block.
 */
using SolvoTix;
using System;
using UnityEngine;

namespace CraftingDead
{
    public class CBlock : IDamageable
    {
        /// <summary>
        /// Data for Ground, shared by every block and filled by the ground property on first use.
        /// </summary>
        private static CBlockDataBase _ground;

        protected GameObject gameObject;
        protected BoxCollider boxCollider;

        public CBlock(CChunk pChunk, EBlockType pBlockType, CPosition3 pLocalPos, EDirection pDirection)
            : this(pChunk, pBlockType, (short)pLocalPos.x, (short)pLocalPos.y, (short)pLocalPos.z, pDirection)
        {
        }

        public readonly CChunk chunk;
        public readonly CBlockDataBase blockData;
        public readonly short x, y, z;
        public readonly EDirection frontSide;

        /// <summary>
        /// Only CGameObjectBlockData yields a game object; each block gets its own instance of that
        /// prefab, and every other data type leaves gameObject null.
        /// </summary>
        public CBlock(CChunk pChunk, EBlockType pBlockType, short x, short y, short z, EDirection pDirection)
        {
            chunk = pChunk;
            this.x = x;
            this.y = y;
            this.z = z;
            frontSide = pDirection;
            blockData = CConfigBlocks.GetBlockData(pBlockType);

            CGameObjectBlockData _objData = blockData as CGameObjectBlockData;
            gameObject = _objData != null ? UnityEngine.Object.Instantiate(_objData.gameObject) : null;

            damageHandler = new CDamageHandler(blockData.endurance, 0, CConfigBlocks.GetDamageType(pBlockType), blockData.isIndestructible, null);
        }

        private static CBlockDataBase ground
        {
            get
            {
                if (_ground == null)
                {
                    _ground = CConfigBlocks.GetBlockData(EBlockType.Ground);
                }

                return _ground;
            }
        }

        public CDamageHandler damageHandler { get; private set; }
        public EBlockType type { get { return blockData.type; } }
        public bool hasEmptySpaces { get { return blockData.hasEmptySpaces; } }
        public Texture Texture { get { return blockData.texture; } }

        public void GetDamage(DamageInfo pDamageInfo)
        {
            // In creative and editor modes the hit is set to the block's remaining health, so a
            // single hit breaks it.
            if (MonoSingleton<CInGameController>.Instance.gameMode == CCraftingDead.EGameMode.CreativeMode ||
                MonoSingleton<CInGameController>.Instance.gameMode == CCraftingDead.EGameMode.EditorMode)
            {
                pDamageInfo.SetDamage((int)damageHandler.health);
            }

            damageHandler.Damage(pDamageInfo);
            // On death the block asks its chunk to remove it, using its stored coordinates.
            if (damageHandler.dead)
            {
                chunk.RemoveBlock(x, y, z);
            }
        }

        /// <summary>
        /// The null checks and the nulling of the fields make a second call a no-op.
        /// </summary>
        public void Destroy()
        {
            if (boxCollider != null)
            {
                UnityEngine.Object.Destroy(boxCollider);
                boxCollider = null;
            }

            if (gameObject != null)
            {
                UnityEngine.Object.Destroy(gameObject);
                gameObject = null;
            }
        }

        /// <summary>
        /// Only prefab-backed blocks hold a game object.
        /// </summary>
        public Transform GetTransform()
        {
            return gameObject.transform;
        }

        public void SetBlockData(MeshData pMeshData)
        {
            SetBlockData(x, y, z, pMeshData);
        }

        public void SetBlockData(int pX, int pY, int pZ, MeshData pMeshData)
        {
            // Solid blocks feed their faces into the collider data. Non-solid ones instead get one
            // trigger box on the chunk, created once and centred at the block's stored x, y, z
            // rather than at pX, pY, pZ.
            bool _genColliders = blockData.isSolid;
            if (!_genColliders && boxCollider == null)
            {
                boxCollider = chunk.gameObject.AddComponent<BoxCollider>();
                boxCollider.isTrigger = true;
                boxCollider.center = new Vector3(x, y, z);
            }

            // Prefab blocks are placed under the chunk at the given position and contribute no
            // mesh faces.
            if (gameObject != null)
            {
                gameObject.layer = chunk.gameObject.layer;
                gameObject.transform.SetParent(chunk.transform, false);

                gameObject.transform.localPosition = new Vector3(pX, pY, pZ);
                return;
            }

            CBlock _block;
            CBlockDataBase _blockData = blockData;
            if (_blockData == null)
            {
                return;
            }

            // _top records whether the top face was drawn. The Up check must stay first because
            // the side checks below read it.
            bool _top = false;
            bool _dontCountEmptySpaces = hasEmptySpaces;

            // A face is added when this block itself has empty spaces, when there is no neighbour
            // on that side, or when the neighbour has empty spaces.
            if (_dontCountEmptySpaces || (_block = chunk.GetBlock(pX, pY + 1, pZ)) == null || _block.hasEmptySpaces)
            {
                _top = true;
                _blockData.FaceDataUp(pX, pY, pZ, pMeshData, _genColliders, frontSide);
            }
            if (_dontCountEmptySpaces || (_block = chunk.GetBlock(pX, pY - 1, pZ)) == null || _block.hasEmptySpaces)
            {
                _blockData.FaceDataDown(pX, pY, pZ, pMeshData, _genColliders, frontSide);
            }
            if (_dontCountEmptySpaces || (_block = chunk.GetBlock(pX, pY, pZ + 1)) == null || _block.hasEmptySpaces)
            {
                // Grass whose top face was hidden draws its sides with the Ground data: grass
                // under a block without empty spaces shows ground sides, while uncovered grass
                // keeps its own side tile.
                CBlockDataBase _data = !_top && _blockData.type == EBlockType.Grass ? ground : _blockData;
                _data.FaceDataNorth(pX, pY, pZ, pMeshData, _genColliders, frontSide);
            }
            if (_dontCountEmptySpaces || (_block = chunk.GetBlock(pX, pY, pZ - 1)) == null || _block.hasEmptySpaces)
            {
                CBlockDataBase _data = !_top && _blockData.type == EBlockType.Grass ? ground : _blockData;
                _data.FaceDataSouth(pX, pY, pZ, pMeshData, _genColliders, frontSide);
            }
            if (_dontCountEmptySpaces || (_block = chunk.GetBlock(pX + 1, pY, pZ)) == null || _block.hasEmptySpaces)
            {
                CBlockDataBase _data = !_top && _blockData.type == EBlockType.Grass ? ground : _blockData;
                _data.FaceDataEast(pX, pY, pZ, pMeshData, _genColliders, frontSide);
            }
            if (_dontCountEmptySpaces || (_block = chunk.GetBlock(pX - 1, pY, pZ)) == null || _block.hasEmptySpaces)
            {
                CBlockDataBase _data = !_top && _blockData.type == EBlockType.Grass ? ground : _blockData;
                _data.FaceDataWest(pX, pY, pZ, pMeshData, _genColliders, frontSide);
            }

            // Diagonal faces are requested for every non-prefab block; the base versions add
            // nothing unless the data type overrides them.
            _blockData.FaceDataLeftFrontDiagonal(pX, pY, pZ, pMeshData, _genColliders);
            _blockData.FaceDataLeftBackDiagonal(pX, pY, pZ, pMeshData, _genColliders);
            _blockData.FaceDataRightFrontDiagonal(pX, pY, pZ, pMeshData, _genColliders);
            _blockData.FaceDataRightBackDiagonal(pX, pY, pZ, pMeshData, _genColliders);
        }
    }
}
