/*
 * Holds the shared description of one block type and the code that turns it into mesh geometry.
 * Each FaceData method adds four corners of a unit cube face centred on the block position to a
 * MeshData, then that quad's triangles, then four UVs from FaceUVs. The tile those UVs point at
 * comes from the abstract TexturePosition, which each subclass answers from its own tile layout.
 * The half and quarter UV helpers cut out part of a tile, and the sprite and texture fields are
 * left for subclasses to fill lazily.
 */
using UnityEngine;

namespace CraftingDead
{
    public abstract class CBlockDataBase
    {
        public EBlockType type;
        public string blockName;
        public bool isIndestructible;
        public int endurance;
        /// <summary>
        /// A block with this set never hides a neighbour's faces and always draws all of its own.
        /// </summary>
        public bool hasEmptySpaces;
        /// <summary>
        /// Solid blocks pass true as generateColliders when their faces are built; non-solid ones
        /// get a trigger box instead.
        /// </summary>
        public bool isSolid;
        public float range;
        public string spriteName;

        /// <summary>
        /// These fields are left null here; the sprite and texture getters in subclasses fill them
        /// on first access.
        /// </summary>
        protected Sprite _sprite;
        protected Texture _texture;

        /// <summary>
        /// Looked up from CConfigBlocks by type on each read, not stored.
        /// </summary>
        public EBlockCategory category { get { return CConfigBlocks.GetBlockCategory(type); } }
        public abstract Sprite sprite { get; }
        public abstract Texture texture { get; }

        public abstract void AnimateUsingObject(GameObject pGameObject, float pTime);
        public abstract void AnimateMovingObject(GameObject pGameObject, Vector3 pVec, float pTime);
        protected abstract CPosition2 TexturePosition(EDirection pDirection);

        protected CBlockDataBase()
        {
        }

        /// <summary>
        /// The four vertices and the four UVs from FaceUVs are added in matching order, so the
        /// first UV belongs to the first vertex. pDirection is not read here; only pTexDirection
        /// picks the tile, which is Up by default.
        /// </summary>
        public virtual void FaceDataUp(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Up)
        {
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        public virtual void FaceDataDown(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Down)
        {
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        /// <summary>
        /// North is the +z face (z + 0.5) and uses the Front tile by default.
        /// </summary>
        public virtual void FaceDataNorth(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Front)
        {
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        /// <summary>
        /// East is the +x face, but its default texture direction is Left; West, the -x face,
        /// defaults to Right.
        /// </summary>
        public virtual void FaceDataEast(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Left)
        {
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        /// <summary>
        /// South is the -z face and uses the Back tile by default.
        /// </summary>
        public virtual void FaceDataSouth(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Back)
        {
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        public virtual void FaceDataWest(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Right)
        {
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        /// <summary>
        /// The four diagonal builders add nothing here. CBlock calls them for every non-prefab
        /// block, so a subclass can override them to add extra geometry.
        /// </summary>
        public virtual void FaceDataLeftFrontDiagonal(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Right)
        {
        }

        public virtual void FaceDataLeftBackDiagonal(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Right)
        {
        }

        public virtual void FaceDataRightFrontDiagonal(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Right)
        {
        }

        public virtual void FaceDataRightBackDiagonal(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Right)
        {
        }

        /// <summary>
        /// Returns the tile's corners as (max u, min v), (max u, max v), (min u, max v), (min u,
        /// min v) in C_TILE_SIZE units. With T = C_TILE_SIZE and tile (3,2), the UVs are (4T,2T),
        /// (4T,3T), (3T,3T), (3T,2T).
        /// </summary>
        protected Vector2[] FaceUVs(EDirection pDirection)
        {
            Vector2[] _vectors = new Vector2[4];
            CPosition2 _position = TexturePosition(pDirection);

            _vectors[0] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + CConfigBlocks.C_TILE_SIZE, CConfigBlocks.C_TILE_SIZE * _position.y);
            _vectors[1] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + CConfigBlocks.C_TILE_SIZE, CConfigBlocks.C_TILE_SIZE * _position.y + CConfigBlocks.C_TILE_SIZE);
            _vectors[2] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x, CConfigBlocks.C_TILE_SIZE * _position.y + CConfigBlocks.C_TILE_SIZE);
            _vectors[3] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x, CConfigBlocks.C_TILE_SIZE * _position.y);

            return _vectors;
        }

        /// <summary>
        /// Uses the same corner order as FaceUVs, but over a half-width strip at full height. With
        /// H = C_TILE_HALF_SIZE and tile column x, left = true gives u from x*T to x*T + H, and
        /// left = false gives x*T + H to x*T + 2H.
        /// </summary>
        protected Vector2[] FaceHalfUVs(EDirection pDirection, bool left)
        {
            Vector2[] _vectors = new Vector2[4];
            CPosition2 _position = TexturePosition(pDirection);

            float _offset = (left ? 1 : 2) * CConfigBlocks.C_TILE_HALF_SIZE;

            _vectors[0] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + _offset, CConfigBlocks.C_TILE_SIZE * _position.y);
            _vectors[1] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + _offset, CConfigBlocks.C_TILE_SIZE * _position.y + CConfigBlocks.C_TILE_SIZE);
            _vectors[2] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + _offset - CConfigBlocks.C_TILE_HALF_SIZE, CConfigBlocks.C_TILE_SIZE * _position.y + CConfigBlocks.C_TILE_SIZE);
            _vectors[3] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + _offset - CConfigBlocks.C_TILE_HALF_SIZE, CConfigBlocks.C_TILE_SIZE * _position.y);

            return _vectors;
        }

        /// <summary>
        /// Narrows both axes: left picks the u strip as in FaceHalfUVs, and down picks v from y*T
        /// to y*T + H, or y*T + H to y*T + 2H when false. The corners follow the same (max u, min
        /// v) first order.
        /// </summary>
        protected Vector2[] FaceQuarterUVs(EDirection pDirection, bool left, bool down)
        {
            Vector2[] _vectors = new Vector2[4];
            CPosition2 _position = TexturePosition(pDirection);

            float _offsetX = (left ? 1 : 2) * CConfigBlocks.C_TILE_HALF_SIZE;
            float _offsetY = (down ? 1 : 2) * CConfigBlocks.C_TILE_HALF_SIZE;

            _vectors[0] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + _offsetX, CConfigBlocks.C_TILE_SIZE * _position.y + _offsetY - CConfigBlocks.C_TILE_HALF_SIZE);
            _vectors[1] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + _offsetX, CConfigBlocks.C_TILE_SIZE * _position.y + _offsetY);
            _vectors[2] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + _offsetX - CConfigBlocks.C_TILE_HALF_SIZE, CConfigBlocks.C_TILE_SIZE * _position.y + _offsetY);
            _vectors[3] = new Vector2(CConfigBlocks.C_TILE_SIZE * _position.x + _offsetX - CConfigBlocks.C_TILE_HALF_SIZE, CConfigBlocks.C_TILE_SIZE * _position.y + _offsetY - CConfigBlocks.C_TILE_HALF_SIZE);

            return _vectors;
        }
    }
}
