/*
 * Plays the login intro. Start schedules ten timed label changes alongside the one-shot Spine
 * "stand" animation. When that animation completes, or JumpAnima is called, the Lua
 * StoryAnimationCtrl is told to end.
 */
using UnityEngine;

public class LoginAniStart : MonoBehaviour {

	public static LoginAniStart instince=null;
	public SkeletonAnimation starPlay;
	public UILabel label;
	private string[] labels;
	private int index=0;
	// Use this for initialization
	void Start () {
		// Localized lines alternate with empty strings, so the ten scheduled changes show a line
		// and then clear it, five times over.
		labels=new string[10]{Localization.Get("LoginAniStart_label0"),string.Empty,Localization.Get("LoginAniStart_label1"),string.Empty,Localization.Get("LoginAniStart_label2"),string.Empty,Localization.Get("LoginAniStart_label3"),string.Empty,Localization.Get("LoginAniStart_label4"),string.Empty};
		Invoke("ChangeLabel",0.5f);
		Invoke("ChangeLabel",3.5f);
		Invoke("ChangeLabel",4.1f);
		Invoke("ChangeLabel",7.5f);
		Invoke("ChangeLabel",8f);
		Invoke("ChangeLabel",10.5f);
		Invoke("ChangeLabel",11.2f);
		Invoke("ChangeLabel",13.9f);
		Invoke("ChangeLabel",14.5f);
		Invoke("ChangeLabel",18.5f);
		StartAni();
		// SetAnim was called with looping off, so this listener fires once the stand animation
		// finishes and ends the story.
		starPlay.AddCompleteListener(OnStartAnimComplete);
	}

	public void StartAni()
	{
		starPlay.SetAnim("stand",false);
	}

	public void JumpAnima()
	{
		LuaFramework.Util.CallMethod("StoryAnimationCtrl","End");
	}

	void OnStartAnimComplete(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		LuaFramework.Util.CallMethod("StoryAnimationCtrl","End");
	}


	void ChangeLabel()
	{
		if(index<=10)
		{
			label.text=labels[index];
			index++;
		}
	}
}
