/*
 * The first Load parses the gamedata text asset with LitJson, which fills the public fields by
 * matching key names. Later calls return the cached object, so changes to its arrays are seen
 * everywhere. Getpiece indexes pieces directly by id.
 */
using UnityEngine;
using LitJson;
//游戏数据，从 Resources/gamedata.json 读取一次，MenuDataController 和 DataController 共用
public class GameData
{
	public plane_buy[] planes;
	public WeaponData[] armour;
	public WeaponData[] machinegun;
	public WeaponData[] longmissile;
	public WeaponData[] multiple;
	public WeaponData[] youdaodan;
	public LevelLockData[] levellock;
	public PieceData[] pieces;
	public GameLevel[] levels;
	public ChallengeMode[] ffa;
	public ChallengeMode[] tdm;
	public SurData[] sur;
	public float[] resultratio;
	public Attribute[] aiplanes;

	private static GameData data;

	public static GameData Load()
	{
		if(data == null)
		{
			TextAsset ta = (TextAsset)Resources.Load("gamedata");
			data = JsonMapper.ToObject<GameData>(ta.text);
		}
		return data;
	}

	public static PieceData Getpiece(int id)
	{
		return Load().pieces[id];
	}
}
