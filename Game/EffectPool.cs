/*
 * Reuses any inactive effect of the requested type; otherwise it creates a hidden one under this
 * pool. Effectobj.showeffect then activates it, and hideeffect returns it here.
 */
using UnityEngine;
using System.Collections.Generic;

//特效池：按种类取一个空闲特效，没有就新建
public class EffectPool : MonoInstance<EffectPool>
{
	private List<Effectobj> effects=new List<Effectobj>();

	public Effectobj GetEffectObj(EFFECTTYPE type)
	{
		for(int i=0;i<effects.Count;i++)
		{
			if(effects[i].type==type && !effects[i].gameObject.active)
			{
				return effects[i];
			}
		}
		Effectobj effect=new GameObject(type.ToString()).AddComponent<Effectobj>();
		effect.type=type;
		effect.transform.parent=transform;
		NGUITools.SetActive(effect.gameObject,false);
		effects.Add(effect);
		return effect;
	}
}
