/// <summary>
/// Bundles one instance of each game data container, from attributes and dialog to pets, prizes and
/// perks, behind a single object that the rest of the game can hold. The constructor creates every
/// container, so none of the fields is null right after a DataManager is built.
/// </summary>
public class DataManager
{
	public AttributeData attributes;			//need to load for editor to populate attribute dropdown menus
	public SpecialUnlockData specialUnlocks;
	public TipData tips;
	public BattleObjectData battleObjects;
	public MusicData music;
	public DialogData dialog;
	public EventData events;
	public QuestData quests;
	public PetData pets;
    public PetCharmData petCharms;
	public KeyItemData keyItems;
	public GameModeData gameModes;
	public BonusData bonuses;
	public MapNodeData mapNodeData;
	public PrizeData prizeData;
	public MinigameData minigameData;//load in STP & dungeon scene, singleton is null in editor
	public PerkData perkData;

	public DataManager ()
	{
		attributes = new AttributeData ();
		specialUnlocks = new SpecialUnlockData ();
		tips = new TipData ();
		battleObjects = new BattleObjectData ();
		music = new MusicData();
		dialog = new DialogData();
		events = new EventData();
		quests = new QuestData();
		pets = new PetData ();
		petCharms = new PetCharmData ();
		keyItems = new KeyItemData();
		gameModes = new GameModeData();
		bonuses = new BonusData();
		mapNodeData = new MapNodeData();
		prizeData = new PrizeData();
		minigameData = new MinigameData();
		perkData = new PerkData();
	}
}
