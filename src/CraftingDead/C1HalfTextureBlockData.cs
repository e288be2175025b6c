using UnityEngine;

namespace CraftingDead {
    /// <summary>
    /// Provides data for a half-height block with one texture that covers all sides.
    /// </summary>
    public class C1HalfTextureBlockData : CBlockDataBase {

        /// <summary>
        /// Atlas cell used for every face of the half block.
        /// </summary>
        private CPosition2 texPos;

        /// <summary>
        /// Initiates a new instance of type <see cref="C1HalfTextureBlockData"/> 
        /// by specifying the texture position in the texture atlas, block endurance, if the block is solid
        /// if it has empty space to see through and if it can be selected from farther away than the defualt 3 m 
        /// </summary>
        /// <param name="pTexPos">A grid position that marks the location of the square texture for the sprite in the spirte atlas.</param>
        /// <param name="pEndurance">The amonut of hitpoints the block has before it is completely destoyed.</param>
        /// <param name="pIsSolid">Determines if the objects can be walked through or not.</param>
        /// <param name="pTransparent">If true, the block can be seen through. That layer should be rendered last and is considered not to have a collider.</param>
        /// <param name="pRange">How far, in meters, the block can be selected fro, making the cube cursor appear. Use 3 for normal blocks and 5 for bush blocks</param>
        public C1HalfTextureBlockData(CPosition2 pTexPos, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f) {
            this.texPos = pTexPos;
            this.endurance = pEndurance;
            this.isSolid = pIsSolid;
            this.hasEmptySpaces = pTransparent;
            this.range = pRange;
        }
        /// <summary>
        /// 16 by 16 atlas grid: cell (x, y) starts at (x/16, y/16) in UV space and is 0.0625 wide.
        /// </summary>
        Rect spriteRect {
            get {
                Vector2 spritePos = new Vector2(texPos.x * CConfigBlocks.C_TILE_SIZE, texPos.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(spritePos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        public override Texture texture {
            get {
                // Built once on first access and then reused; this needs
                // CInGameController.Instance to exist by then.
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
        /// Each nonzero axis moves out for pTime and back for pTime. The resting point is read when
        /// the call is made, so overlapping calls can leave the object offset.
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
            return texPos;
        }

        /// <summary>
        /// The top sits at y, the middle of the cell, so the block fills only the lower half. The
        /// bottom face is inherited and is not overridden here.
        /// </summary>
        public override void FaceDataUp(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Up) {
            pMeshData.AddVertex(new Vector3(x - 0.5f, y,    z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y,    z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y,    z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y,    z - 0.5f), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            // The UVs come from the full texture cell, so the full picture is squeezed onto each
            // half-height side.
            pMeshData.uv.AddRange(FaceUVs(pTexDirection)); 
        }

        /// <summary>
        /// Each side face runs from y - 0.5 to y, half the height of a full cube.
        /// </summary>
        public override void FaceDataNorth(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Front) {
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y,        z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y,        z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z + 0.5f), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        public override void FaceDataEast(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Left) {
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y,        z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y,        z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z + 0.5f), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        public override void FaceDataSouth(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Back) {
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y,        z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y,        z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x + 0.5f, y - 0.5f, z - 0.5f), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        public override void FaceDataWest(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Right) {
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y,        z + 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y,        z - 0.5f), generateColliders);
            pMeshData.AddVertex(new Vector3(x - 0.5f, y - 0.5f, z - 0.5f), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }
    }
}
