/*
 * Runs a list of scripted effects when an object tagged Player enters, exits or stays in this
 * trigger, depending on the chosen Trigger type. The effects wait for an optional delay. If
 * waitUntilUnseen is set, they also wait until no camera renders this object's mesh. Each
 * HorrorEvent then moves, translates, pushes, hides or shows its target. With once set, later
 * triggers are ignored and the collider is disabled after the effects run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HorrorEventTrigger : MonoBehaviour {

	public enum Trigger { Enter, Exit, Stay };
	public Trigger trigger;

	public enum HorrorEffect { Move, Translate, AddForce, Hide, Show };

	[System.Serializable]
	public class HorrorEvent 
	{
		public HorrorEffect horrorEffect;
		public GameObject target;
		public Vector3 vector;

		/// <summary>
		/// Move sets a world position, Translate offsets the target in its own local space, and
		/// AddForce needs a Rigidbody on the target.
		/// </summary>
		public void TriggerEvent()
		{
			switch(horrorEffect)
			{
				case HorrorEffect.Move:
					target.transform.position = vector;
					break;
				case HorrorEffect.Translate:
					target.transform.Translate(vector);
					break;
				case HorrorEffect.AddForce:
					target.GetComponent<Rigidbody>().AddForce(vector);
					break;
				case HorrorEffect.Hide:
					target.SetActive(false);
					break;
				case HorrorEffect.Show:
					target.SetActive(true);
					break;
			}
		}
	}

	private MeshRenderer meshRenderer;
	private Collider collider;
	private bool triggered;

	public float delay;
	public bool waitUntilUnseen = true;
	public bool once = true;

	/// <summary>
	/// This wrapper type is what HorrorEventsDrawer draws in the inspector.
	/// </summary>
	[System.Serializable]
	public class HorrorEvents
	{
		public List<HorrorEvent> horrorEvents;
	}

	public HorrorEvents horrorEvents = new HorrorEvents();

	void Awake()
	{
		meshRenderer = GetComponent<MeshRenderer>();
		collider = GetComponent<Collider>();
	}

	void OnTriggerEnter (Collider other) { OnTrigger(other, Trigger.Enter); }
	void OnTriggerExit (Collider other) { OnTrigger(other, Trigger.Exit); }
	void OnTriggerStay (Collider other) { OnTrigger(other, Trigger.Stay); }

	void OnTrigger (Collider other, Trigger type)
	{
		// triggered is set before the coroutine starts, so with once set, Stay calls on later
		// frames cannot start a second run.
		if(type == trigger && other.tag == "Player" && !(once && triggered))
		{
			triggered = true;
			print("TRIGGERD");

			StartCoroutine(CallEffects());
		}
	}

	IEnumerator CallEffects()
	{
		yield return new WaitForSeconds(delay);

		if(waitUntilUnseen)
		{
			while(true)
			{
				// Polls every frame until the renderer reports that no camera sees it, so the
				// effects happen out of view.
				if (!meshRenderer.isVisible) 
				{
					print("Turn around");
				
					for(int i = 0; i < horrorEvents.horrorEvents.Count; i++)
					{
						horrorEvents.horrorEvents[i].TriggerEvent();
					}
				
					break;
				}

				yield return null;
			}
		}
		else
		{
			for(int i = 0; i < horrorEvents.horrorEvents.Count; i++)
			{
				horrorEvents.horrorEvents[i].TriggerEvent();
			}
		}

		// The collider stays enabled for repeat triggers unless once is set.
		if(once)
			collider.enabled = false;

		yield return null;
	}
}
