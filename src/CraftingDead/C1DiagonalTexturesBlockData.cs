using UnityEngine;

namespace CraftingDead {
    /// <summary>
    /// Provides data for a block with two similar diagonal textures, for example sticks modelled as a very thin prisma.
    /// </summary>
    public class C1DiagonalTexturesBlockData : CBlockDataBase {

        /// <summary>
        /// Atlas cell of the single texture shared by both diagonal planes; the direction passed to
        /// TexturePosition is ignored.
        /// </summary>
        private CPosition2 tex;

        /// <summary>
        /// Initiates a new instance of type <see cref="C1DiagonalTexturesBlockData"/> 
        /// by specifying the texture position in the texture atlas, block endurance, if the block is solid
        /// if it has empty space to see through and if it can be selected from farther away than the defualt 3 m 
        /// </summary>
        /// <param name="pTex">A grid position that marks the location of the square texture for the sprite in the spirte atlas.</param>
        /// <param name="pEndurance">The amonut of hitpoints the block has before it is completely destoyed.</param>
        /// <param name="pIsSolid">Determines if the objects can be walked through or not.</param>
        /// <param name="pTransparent">If true, the block can be seen through. That layer should be rendered last and is considered not to have a collider.</param>
        /// <param name="pRange">How far, in meters, the block can be selected fro, making the cube cursor appear. Use 3 for normal blocks and 5 for bush blocks</param>
        public C1DiagonalTexturesBlockData(CPosition2 pTex, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f) {
            this.tex = pTex;
            this.endurance = pEndurance;
            this.isSolid = pIsSolid;
            this.hasEmptySpaces = pTransparent;
            this.range = pRange;
        }

        Rect spriteRect {
            get {
                // The atlas is treated as a 16 by 16 grid, so each cell is 1/16 = 0.0625 of the
                // sheet; cell (3, 2) starts at UV (0.1875, 0.125).
                Vector2 spritePos = new Vector2(tex.x * CConfigBlocks.C_TILE_SIZE, tex.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(spritePos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        public override Texture texture {
            get {
                // Fetched once from the shared sprite cache and then reused; this needs
                // CInGameController.Instance to exist by the time the first texture is asked for.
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

        /// <summary>
        /// Uses the same nudge on every axis: forward 0.3 along local z, then back.
        /// </summary>
        public override void AnimateUsingObject(GameObject pGameObject, float pTime) {
            AnimateMovingObject(pGameObject, new Vector3(0, 0, 0.3f), pTime);
        }

        /// <summary>
        /// Each nonzero axis gets an out tween and, on its completion, a return tween of the same
        /// length, so the full nudge lasts twice pTime. The return goes to the position read at
        /// call time, so a second call made mid-nudge records the shifted position and the object
        /// ends there.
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
            return tex;
        }

        /// <summary>
        /// The six axis-aligned faces add no geometry, so this block is drawn only by the four
        /// diagonal planes below.
        /// </summary>
        public override void FaceDataUp(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Up) { }
        public override void FaceDataDown(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Down) { }
        public override void FaceDataNorth(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front,  EDirection pTexDirection = EDirection.Front) { }
        public override void FaceDataEast(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Left) { }
        public override void FaceDataSouth(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Back) { }
        public override void FaceDataWest(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Right) { }

        public override void FaceDataLeftFrontDiagonal(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Right) {

            // This plane runs corner to corner through the cell, from (+x, -z) to (-x, +z), and
            // spans the full height from y - 0.5 to y + 0.5.
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z + 0.5f), generateColliders);

            // Four vertices must be added before AddQuadTriangles and the four UVs right after, so
            // vertex and UV counts stay in step within the mesh.
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pDirection));
        }

        /// <summary>
        /// Same plane as the left front diagonal but with the vertex order reversed, so it faces
        /// the other way and the thin sheet shows from both sides.
        /// </summary>
        public override void FaceDataLeftBackDiagonal(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Right) {

            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z - 0.5f), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pDirection));
        }

        /// <summary>
        /// The second diagonal runs from (+x, +z) to (-x, -z) and crosses the first one at the cell
        /// centre.
        /// </summary>
        public override void FaceDataRightFrontDiagonal(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Right) {

            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z - 0.5f), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pDirection));
        }

        /// <summary>
        /// Reversed copy of the right front diagonal, so this plane is also seen from behind.
        /// </summary>
        public override void FaceDataRightBackDiagonal(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Right) {

            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y + 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y + 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z + 0.5f), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pDirection));
        }
    }
}
