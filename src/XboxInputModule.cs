/*
 * Adds gamepad submission to the standard input module: when the solo gamepad's A button goes
 * down, a submit event is sent to the EventSystem's selected object, then normal processing runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class XboxInputModule : StandaloneInputModule 
{

	[SerializeField]
	EventSystem es;

	/// <summary>
	/// Supported, so the EventSystem processes this module.
	/// </summary>
	public override bool IsModuleSupported() 
	{
		return true;
	}

	public override void Process()
	{
		if (GPInputController.getInstance().getSoloGamePad().getAButton().down)
		{
			var ped = GetBaseEventData();
			ped.selectedObject = es.currentSelectedGameObject;
			ExecuteEvents.Execute(es.currentSelectedGameObject, ped, ExecuteEvents.submitHandler);
		}

		base.Process();

	}
}
