/*
 * Shows one modal dialog at a time under this object, animating it in and out with two iTween
 * events and enabling this object's collider while a dialog is up. The state moves from Off to
 * SwitchingOn to On to SwitchingOff and back to Off, and each tween's completion calls OnPosition
 * to advance it. Start must run before any dialog is shown, since it looks up the events and adds
 * their completion callbacks.
 */
using UnityEngine;

public class WarningDialogManager : MonoBehaviour 
{
	public delegate void OnClickCancelDelegate();
	public enum ENDialogState
	{
		DlgState_On,
		DlgState_Off,
		DlgState_SwitchingOn,
		DlgState_SwitchingOff,
	}
	
	#region Members
	static WarningDialogManager instance;
	
	GameObject nowDialog;
	
	ENDialogState nowState;
	
	public string inMethod;
	
	public string outMethod;
	
	iTweenEvent inAction;
	iTweenEvent outAction;
	#endregion
	
	#region Interfaces
	public GameObject NowDialog
	{
		get { return nowDialog; }
	}
	
	void Awake()
	{
		instance = this;
	}
	
	public static WarningDialogManager Instance()
	{
		return instance;
	}
	
	void Start()
	{
		inAction = iTweenEvent.GetEvent( gameObject, inMethod );
		// 增加动画播放结束事件
		inAction.Values.Add( "oncomplete", "OnPosition" );
		inAction.Values.Add( "oncompletetarget", gameObject );
		
		outAction = iTweenEvent.GetEvent( gameObject, outMethod );
		// 增加动画播放结束事件
		outAction.Values.Add( "oncomplete", "OnPosition" );
		outAction.Values.Add( "oncompletetarget", gameObject );
		
		nowState = ENDialogState.DlgState_Off;
		
		collider.enabled = false;
	}
	
	void EnableCollider( bool enable )
	{
		if( enable )
		{
			collider.enabled = true;
		}
		else
		{
			collider.enabled = false;
		}
	}
	
	void ShowDialog( GameObject go )
	{
		nowDialog = go;
		nowDialog.transform.parent = transform;
		nowDialog.transform.localScale = new Vector3( 1, 1, 1 );
		nowState = ENDialogState.DlgState_SwitchingOn;
		inAction.Play();
		
		EnableCollider(true);
	}
	
	public GameObject ShowCustomModuleDialog( GameObject go )
	{
		
		// Any request while a dialog is opening, open or closing returns null, so callers must
		// check the result.
		if( nowState != ENDialogState.DlgState_Off )
			return null;
		
		if( null != nowDialog)
		{
			Debug.LogError("There's a dialog exists.");
			return null;
		}

		ShowDialog( go );
		return nowDialog;
	}

	public void CloseDialog()
	{
		// Closing is ignored until the in tween has finished; a close request during SwitchingOn
		// is dropped, not queued.
		if( nowDialog == null || nowState != ENDialogState.DlgState_On )
			return;
		
		nowState = ENDialogState.DlgState_SwitchingOff;
		outAction.Play();
	}

	/// <summary>
	/// Only the close path destroys the dialog and turns the collider off.
	/// </summary>
	void OnPosition()
	{
		// Reaching On leaves the collider enabled.
		if( nowState == ENDialogState.DlgState_SwitchingOn )
		{
			nowState = ENDialogState.DlgState_On;
		}
		else if( nowState == ENDialogState.DlgState_SwitchingOff )
		{
			Destroy( nowDialog );
			nowDialog = null;
			nowState = ENDialogState.DlgState_Off;
			EnableCollider(false);
		}
	}
	#endregion
}
