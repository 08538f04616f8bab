/*
 * Each Awake overwrites instance; OnDestroy clears it only while it still points here.
 */
using UnityEngine;
//单例脚本的基类，Awake 时设置实例
public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
	public static T instance;

	protected virtual void Awake()
	{
		instance = (T)this;
	}

	protected virtual void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}
}
