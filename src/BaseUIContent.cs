/*
 * Base for UI panels. Init calls Refresh only once, and the other hooks do nothing by default.
 */
using UnityEngine;

public class BaseUIContent : MonoBehaviour {

	protected bool isInited = false;

	public virtual	void	Init() 
	{    
		if (!isInited) 
		{
			Refresh();
		}
		isInited = true;
	}

	public virtual	void	Refresh()  { }

	public virtual	void	RefreshContent() {}

	public virtual  void    RefreshState(int id = 0){}
}
