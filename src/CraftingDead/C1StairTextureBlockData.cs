/*
 * Describes a stair-shaped block that uses one atlas tile on every side and writes its geometry
 * into a MeshData as quads. Each face method takes corner offsets measured from the block centre,
 * in a frame where the full-height half lies at negative z, and passes them through rotate, which
 * turns them about the vertical axis by pDirection. After the four vertices of a quad, the method
 * adds that quad's triangles and UVs. The atlas rectangle built from texPos feeds the lazily
 * cached texture and sprite. The animation methods push a GameObject along an offset with
 * LeanTween and then return it.
 */
using UnityEngine;

namespace CraftingDead {
    /// <summary>
    /// Provides data for a block with one texture but modeled as stairs.
    /// </summary>
	public class C1StairTextureBlockData : CBlockDataBase {

        /// <summary>
        /// Atlas grid cell used for every side, since TexturePosition ignores the direction it is
        /// given.
        /// </summary>
        private CPosition2 texPos;

        /// <summary>
        /// Initiates a new instance of type <see cref="C1StairTextureBlockData"/> 
        /// by specifying the texture position in the texture atlas, block endurance, if the block is solid
        /// if it has empty space to see through and if it can be selected from farther away than the defualt 3 m 
        /// </summary>
        /// <param name="pTexPos">A grid position that marks the location of the square texture for the sprite in the spirte atlas.</param>
        /// <param name="pEndurance">The amonut of hitpoints the block has before it is completely destoyed.</param>
        /// <param name="pIsSolid">Determines if the objects can be walked through or not.</param>
        /// <param name="pTransparent">If true, the block can be seen through. That layer should be rendered last and is considered not to have a collider.</param>
        /// <param name="pRange">How far, in meters, the block can be selected fro, making the cube cursor appear. Use 3 for normal blocks and 5 for bush blocks</param>
        public C1StairTextureBlockData(CPosition2 pTexPos, int pEndurance, bool pIsSolid, bool pTransparent = false, float pRange = 3f) {
            // The remaining assignments fill inherited fields, so this block reports endurance,
            // solidity, see-through and selection range the same way as the other block data
            // types.
            this.texPos = pTexPos;
            this.endurance = pEndurance;
            this.isSolid = pIsSolid;
            this.hasEmptySpaces = pTransparent;
            this.range = pRange;
        }
        /// <summary>
        /// Converts the grid cell into a pixel rectangle one tile in size. For example, texPos (2,
        /// 3) gives an origin of (2·C_TILE_SIZE, 3·C_TILE_SIZE) and a width and height of
        /// C_TILE_SIZE.
        /// </summary>
        Rect spriteRect {
            get {
                Vector2 spritePos = new Vector2(texPos.x * CConfigBlocks.C_TILE_SIZE, texPos.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(spritePos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        /// <summary>
        /// Fetched from the sprite cache on first access and reused after that. texPos is only set
        /// in the constructor, so the cached value keeps matching it. The first access needs
        /// CInGameController.Instance to exist.
        /// </summary>
        public override Texture texture {
            get {
                if (_texture == null) {
                    _texture = CInGameController.Instance.spriteCache.GetTexture(spriteRect);
                }
                return _texture;
            }
        }

        /// <summary>
        /// Cached in the same way as texture, with its own null check, so a sprite is requested
        /// only once per instance.
        /// </summary>
        public override Sprite sprite {
            get {
                if (_sprite == null) {
                    _sprite = CInGameController.Instance.spriteCache.GetSprite(spriteRect);
                }
                return _sprite;
            }
        }

        /// <summary>
        /// Pushes the object 0.3 along its local z axis and brings it back, so the whole motion
        /// takes 2·pTime.
        /// </summary>
        public override void AnimateUsingObject(GameObject pGameObject, float pTime) {
            AnimateMovingObject(pGameObject, new Vector3(0, 0, 0.3f), pTime);
        }

        /// <summary>
        /// Animates each axis on its own and skips any axis whose offset is zero. Each moving axis
        /// goes out by its offset in pTime, and a completion callback then returns it in another
        /// pTime.
        /// </summary>
        public override void AnimateMovingObject(GameObject pGameObject, Vector3 pVec, float pTime) {
            
            // The start position is read once before any tween starts, so every return tween aims
            // at the original position rather than wherever the object is mid-flight.
            Vector3 startPos = pGameObject.transform.localPosition;
            if (pVec.x != 0) {
                float x = startPos.x;
                // The lambda captures x by value. For example, with start z 1 and offset 0.3, the
                // object moves to 1.3 and then back to 1.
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
        /// Every direction resolves to the same cell, which is what lets all faces share one tile.
        /// </summary>
        protected override CPosition2 TexturePosition(EDirection pDirection) {
            return texPos;
        }

        /// <summary>
        /// Emits three quads at the top of the step in the unrotated frame. The first is a
        /// horizontal quad at y+0.5 over z −0.5..0. The second is a vertical riser at z 0 spanning
        /// y 0..0.5. The third is a horizontal quad at y 0 over z 0..0.5.
        /// </summary>
        public override void FaceDataUp(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Up) {
            //Upper Part
            pMeshData.AddVertex(rotate(x, -0.5f, y,  0.5f, z,  0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y,  0.5f, z,  0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y,  0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y,  0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            // UVs are added right after each quad's triangles so the uv entries stay in the same
            // order as the vertices they belong to.
            pMeshData.uv.AddRange(FaceHalfUVs(pTexDirection, false));
            //Lower Part
            pMeshData.AddVertex(rotate(x, -0.5f, y, 0,  z, 0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y, 0,  z, 0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y, 0.5f, z, 0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y, 0.5f, z, 0,    pDirection), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceHalfUVs(pTexDirection, true));
            //Inner Part
            pMeshData.AddVertex(rotate(x, -0.5f, y, 0,  z, 0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y, 0,  z, 0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y, 0,  z, 0, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y, 0,  z, 0, pDirection), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceHalfUVs(pTexDirection, true));
        }

        /// <summary>
        /// Rotates a local offset about the vertical axis and adds it to the block centre; yLoc is
        /// never changed. For example, local (0.5, ·, −0.5) gives (x+0.5, z+0.5) for Left, (x−0.5,
        /// z−0.5) for Right, and (x−0.5, z+0.5) for Back.
        /// </summary>
        Vector3 rotate (int x, float xLoc, int y, float yLoc, int z, float zLoc, EDirection pDirection) {
            if (pDirection == EDirection.Left) {
                return new Vector3(x - zLoc, y + yLoc, z + xLoc);
            }
            if (pDirection == EDirection.Right) {
                return new Vector3(x + zLoc, y + yLoc, z - xLoc);
            }
            // Back negates both horizontal offsets, which is a half turn.
            if (pDirection == EDirection.Back) {
                return new Vector3(x - xLoc, y + yLoc, z - zLoc);
            }
            // Front and any other value, including Up and Down, leave the offsets unrotated.
            return new Vector3(x + xLoc, y + yLoc, z + zLoc);
        }

        /// <summary>
        /// Local north side covering only the lower half, y −0.5..0, because the step is low on
        /// this side.
        /// </summary>
        public override void FaceDataNorth(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Front) {
            pMeshData.AddVertex(rotate(x,  0.5f, y, -0.5f, z, 0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y, 0,     z, 0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y, 0,     z, 0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y, -0.5f, z, 0.5f, pDirection), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        /// <summary>
        /// Builds the local east wall from two quads. A full-height quad covers z −0.5..0 beside
        /// the tall half, and a lower quad covers z 0..0.5 with y −0.5..0 under the low step.
        /// </summary>
        public override void FaceDataEast(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Left) {
            // Left
            pMeshData.AddVertex(rotate(x, 0.5f, y, -0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, 0.5f, y,  0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, 0.5f, y,  0.5f, z,  0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, 0.5f, y, -0.5f, z,  0,    pDirection), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceHalfUVs(pTexDirection, false));
            // Back
            pMeshData.AddVertex(rotate(x, 0.5f, y, -0.5f, z, 0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, 0.5f, y, 0,     z, 0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, 0.5f, y, 0,     z, 0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, 0.5f, y, -0.5f, z, 0.5f, pDirection), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            // The lower part is a quarter of the tile in area, so it uses the quarter-UV helper
            // instead of the full-tile UVs.
            pMeshData.uv.AddRange(FaceQuarterUVs(pTexDirection, true, true));
        }

        /// <summary>
        /// Local south side at full height, the back of the tall half of the step.
        /// </summary>
        public override void FaceDataSouth(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Back) {
            pMeshData.AddVertex(rotate(x, -0.5f, y, -0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y,  0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y,  0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x,  0.5f, y, -0.5f, z, -0.5f, pDirection), generateColliders);

            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceUVs(pTexDirection));
        }

        /// <summary>
        /// Mirrors FaceDataEast at x −0.5 with the same two-part split, so the step profile reads
        /// the same from both sides.
        /// </summary>
        public override void FaceDataWest(int x, int y, int z, MeshData pMeshData, bool generateColliders = true, EDirection pDirection = EDirection.Front, EDirection pTexDirection = EDirection.Right) {
            // Left
            pMeshData.AddVertex(rotate(x, -0.5f, y,  0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y, -0.5f, z, -0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y, -0.5f, z,  0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y,  0.5f, z,  0,    pDirection), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceHalfUVs(pTexDirection, false));
            // Back
            pMeshData.AddVertex(rotate(x, -0.5f, y,  0,    z,  0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y, -0.5f, z,  0,    pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y, -0.5f, z,  0.5f, pDirection), generateColliders);
            pMeshData.AddVertex(rotate(x, -0.5f, y,  0,    z,  0.5f, pDirection), generateColliders);
            pMeshData.AddQuadTriangles(generateColliders);
            pMeshData.uv.AddRange(FaceQuarterUVs(pTexDirection, true, true));
        }
    }
}
