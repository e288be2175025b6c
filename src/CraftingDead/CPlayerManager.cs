/*
 * Holds the player's health, armor, inventory and held-item state and ties them to the HUD. A
 * CDamageHandler built by InitHealth does the health math, and the health and armor methods
 * refresh the matching text field. Death hides the in-hand block, starts the pain HUD's death
 * effects and opens DeathMenu, and Respawn reverses that. Init fills inventory and bottom bar from
 * the game-mode config, while Load and Save move position, rotations, health, armor and items to
 * and from CSerializedPlayer. InitHealth must run before OnGUI, GetDamage or the health methods,
 * since they use damageHandler directly.
 */
using SolvoTix;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    using Object = UnityEngine.Object;

    public class CPlayerManager : CMonoBehaviour, IDamageable
    {
        [SerializeField]
        private CInHandChunk handChunk;
        [SerializeField]
        private CHandPicker handPicker;
        [SerializeField]
        private Text healthText;
        [SerializeField]
        private Text armorText;
        [SerializeField]
        private CBottomBarManager bottomBar;
        [SerializeField]
        private CInventoryManager inventory;
        [SerializeField]
        private CPainHUD painHud;

        private CUIItemPickedManager uiItemPickedManager;

        public EDirection frontSide = EDirection.Front;
        /// <summary>
        /// False until InitHealth creates the damage handler.
        /// </summary>
        public bool alive { get { return damageHandler != null && damageHandler.alive; } }
        public CDamageHandler damageHandler { get; private set; }
        /// <summary>
        /// The assigned value is ignored: every assignment turns frontSide one step Front, Right,
        /// Back, Left and back to Front (any other value goes to Right), then passes it to the hand
        /// picker and the in-hand chunk.
        /// </summary>
        public bool isRightClick
        {
            set
            {
                if (frontSide == EDirection.Right)
                {
                    frontSide = EDirection.Back;
                }
                else if (frontSide == EDirection.Back)
                {
                    frontSide = EDirection.Left;
                }
                else if (frontSide == EDirection.Left)
                {
                    frontSide = EDirection.Front;
                }
                else
                {
                    frontSide = EDirection.Right;
                }
                handPicker.SetDirection(frontSide);
                handChunk.UpdateNext(false, frontSide);
            }
        }

        private void Awake()
        {
            uiItemPickedManager = MonoSingleton<CInGameController>.GetInstance().uItemPickedManager;

            // With the debug flying flag set, the first-person controller switches to flying as
            // soon as the player object wakes.
            if (AutoSerializedAsset<CConfigDebug>.Instance.flying)
            {
                MonoSingleton<CInGameController>.GetInstance().firstPersonController.Fly();
            }
        }

        public void Init()
        {
            // Fresh games start at 100 health and 0 armor.
            InitHealth(100, 0);
            switch (MonoSingleton<CInGameController>.Instance.gameMode)
            {
                case CCraftingDead.EGameMode.SurvivalMode:
                    inventory.Init(CConfigGame.Player.SurvivalMode.inventoryItems);
                    bottomBar.Init(CConfigGame.Player.SurvivalMode.backpackItems);
                    break;
                case CCraftingDead.EGameMode.CreativeMode:
                    inventory.Init(CConfigGame.Player.CreativeMode.inventoryItems);
                    bottomBar.Init(CConfigGame.Player.CreativeMode.backpackItems);
                    break;
                case CCraftingDead.EGameMode.EditorMode:
                    inventory.Init(CConfigGame.Player.EditorMode.inventoryItems);
                    bottomBar.Init(CConfigGame.Player.EditorMode.backpackItems);
                    break;
            }
        }

        public void InitHealth(int pHealth, int pArmor)
        {
            CCraftingDead.EGameMode mode = MonoSingleton<CInGameController>.GetInstance().gameMode;
            // Creative and editor modes create the handler in its no-die mode.
            var noDieMode = mode == CCraftingDead.EGameMode.CreativeMode || mode == CCraftingDead.EGameMode.EditorMode;
            damageHandler = new CDamageHandler(pHealth, pArmor, EDamageType.DamageEnemy, noDieMode);
            UpdateHealthGUI();
            UpdateArmorGUI();
        }

        public void Load(CSerializedPlayer pPlayerData)
        {
            transform.position = pPlayerData.position;
            transform.rotation = pPlayerData.rotation;
            handPicker.transform.rotation = pPlayerData.cameraRotation;
            InitHealth(pPlayerData.health, pPlayerData.armor);
            // Inventory is stored as two arrays matched by index; Dictionary.Add throws if a key
            // appears twice, and the values array needs at least as many entries as the keys
            // array.
            var dict = new Dictionary<EBlockType, SInventoryItem>();
            int count = pPlayerData.inventoryItemsKeys.Length;
            for (var i = 0; i < count; i++)
            {
                dict.Add(pPlayerData.inventoryItemsKeys[i], pPlayerData.inventoryItemsValues[i]);
            }
            inventory.Init(dict);
            bottomBar.Init(pPlayerData.backpackItems, pPlayerData.backpackSelectedIndex);
        }

        public CSerializedPlayer Save()
        {
            // Items are flattened into key and value arrays taken from the same collection, so
            // index i in both refers to one item, which Load relies on.
            return new CSerializedPlayer
            {
                position = transform.position,
                rotation = transform.rotation,
                cameraRotation = handPicker.transform.rotation,
                health = damageHandler.health,
                armor = damageHandler.armor,
                inventoryItemsKeys = inventory.itemsAll.Keys.ToArray(),
                inventoryItemsValues = inventory.itemsAll.Values.ToArray(),
                backpackItems = bottomBar.backpackItems,
                backpackSelectedIndex = bottomBar.selectedIndex
            };
        }

        public void Respawn()
        {
            // Resets to 100 health and 0 armor and empties the inventory; the hand chunk is shown
            // again after OnPlayerDead hid it.
            InitHealth(100, 0);
            inventory.RemoveAllItems();
            painHud.DeadStop();
            painHud.ResetDeathAnimation(0.5f);
            handChunk.RemoveBlock();
            handPicker.SetHand(null);
            handChunk.gameObject.SetActive(true);
            MonoSingleton<CInGameController>.GetInstance().OnRespawned();
        }

        private void OnGUI()
        {
            // Live players get the pain flash and inflictor arrows redrawn; dead ones only the
            // death texture.
            if (damageHandler.alive)
            {
                painHud.UpdatePainFlash();
                painHud.UpdateInflictorArrows();
            }
            else
            {
                painHud.UpdateDeathTexture();
            }
        }

        public void OnWorldGenerated(bool pNewTerrainGenerated)
        {
            if (pNewTerrainGenerated)
            {
                Vector3 position = transform.position;
                // New terrain puts the player one unit above the ground height at the rounded
                // column; x 10.6 and z 3.2 sample column (11, 3).
                position.y = MonoSingleton<CInGameController>.GetInstance().world.GetHeight(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.z)) + 1;
                transform.position = position;
            }
            gameObject.SetActive(true);
        }

        public void AddPiece(EBlockType pType)
        {
            uiItemPickedManager.PickedItem(pType);
            inventory.AddPiece(pType);
        }

        public void RemovePiece(EBlockType pType)
        {
            inventory.RemovePiece(pType);
        }

        public void GetDamage(DamageInfo pDamageInfo)
        {
            // Damage is ignored once dead or under the debug immortality flag, so the death
            // effects run only once.
            if (damageHandler.dead || AutoSerializedAsset<CConfigDebug>.Instance.immortality)
                return;
            damageHandler.Damage(pDamageInfo);
            painHud.HUDDamageFlash(pDamageInfo);
            painHud.ShakeWithHead(pDamageInfo);
            // Death is checked after the damage is applied, so the death menu opens on the hit
            // that kills.
            if (damageHandler.dead)
            {
                OnPlayerDead();
            }
            UpdateHealthGUI();
        }

        private void OnPlayerDead()
        {
            handChunk.gameObject.SetActive(false);
            painHud.DeadStart();
            painHud.AnimateDeathRotation(0.8f);
            MonoSingleton<CInGameController>.GetInstance().menuManager.ShowMenu("DeathMenu", false);
        }

        public void LoseArmor(int pDamage)
        {
            damageHandler.LoseArmor(pDamage);
            UpdateArmorGUI();
        }

        public void GainHealth(int pValue)
        {
            damageHandler.GainHealth(pValue);
            UpdateHealthGUI();
        }

        public void GainArmor(int pValue)
        {
            damageHandler.GainArmor(pValue);
            UpdateArmorGUI();
        }

        private void UpdateHealthGUI()
        {
            // Returns early when TestIsNull reports the text reference missing, passing it a
            // message for that case.
            if (CSolvoTix.TestIsNull(healthText, "Neni definovany prefab textu na hraci"))
            {
                return;
            }
            healthText.text = damageHandler.health.ToString();
        }

        private void UpdateArmorGUI()
        {
            if (CSolvoTix.TestIsNull(armorText, "Neni definovany prefab textu na hraci"))
            {
                return;
            }
            armorText.text = damageHandler.armor.ToString();
        }

        public void SelectItem(EBlockType pType)
        {
            // The same block data goes to both the in-hand chunk and the hand picker so they show
            // the same item.
            CBlockDataBase data = CConfigBlocks.GetBlockData(pType);
            handChunk.SetBlock(data);
            handPicker.SetHand(data);
        }
    }
}
