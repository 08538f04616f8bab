/*
 * On Awake, copies GameData's level, challenge, result-ratio and AI attribute arrays into fields.
 * These are the same array objects GameData holds, so a change made through either is seen by
 * both.
 */
using UnityEngine;
//游戏场景的数据：关卡、挑战模式、结算比例和敌机属性，都来自 GameData
public class DataController : MonoInstance<DataController>
{
	public GameLevel[] levels;
	public ChallengeMode[] ffadata;
	public ChallengeMode[] tdmdata;
	public SurData[] surdata;
	//按名次的奖励比例
	public float[] resultratio;
	public Attribute[] aiplanes;

	protected override void Awake()
	{
		base.Awake();
		GameData data = GameData.Load();
		levels = data.levels;
		ffadata = data.ffa;
		tdmdata = data.tdm;
		surdata = data.sur;
		resultratio = data.resultratio;
		aiplanes = data.aiplanes;
	}

	public PieceData Getpiece(int id)
	{
		return GameData.Getpiece(id);
	}
}
