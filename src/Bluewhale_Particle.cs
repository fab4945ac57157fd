/*
 * Shows this object's particle effect and sound only while the tracked target matching the help
 * screen's content ID plays "enter", the tracker state is on, the ocean map and profile are
 * closed, and the marker checker's scriptNum is 8. Start hides and silences everything. Update
 * tests the conditions every frame and calls RenderControl, which switches renderers, particle
 * systems and audio together.
 */
using UnityEngine;

public class Bluewhale_Particle : MonoBehaviour 
{
	private ContentIDScript script_ContentId;
	private Help_ExitScript script_Help;
	private BasebuttonScript script_Base;
	private CheckMarkerScript script_Marker;
	
	private GameObject[] Targets;
	private GameObject Target;
	
	ParticleSystem[] particleSystems;
	
	/// <summary>
	/// Set once the effect starts and cleared when it is hidden, so systems that finish while still
	/// shown are not restarted.
	/// </summary>
	private bool isPlay;
	
	void Start () 
	{
		Targets = GameObject.FindGameObjectsWithTag("Target1");
		script_Help = GameObject.FindGameObjectWithTag ("GUI_event").GetComponent<Help_ExitScript>();
		script_Base = GameObject.FindGameObjectWithTag ("GUI_base").GetComponent<BasebuttonScript>();
		script_Marker = GameObject.FindGameObjectWithTag ("TrackerCheck").GetComponent<CheckMarkerScript>();
		
		SetRenderControl(false);
		particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in particleSystems)
		{
			if(ps != null)
				if(!ps.isStopped)
				{
					ps.Stop();
					ps.Clear();
				}
		}
		transform.audio.loop = false;
		transform.audio.Stop();
	}
	
	void Update () 
	{
		// Picks the target whose child content ID equals the help screen's. With several matches
		// the last one wins, and Target keeps its old value when none match.
		for(int i = 0; i < Targets.Length; i++)
		{
			script_ContentId = Targets[i].GetComponentInChildren<ContentIDScript>();
			
			if(script_Help.ContentID == script_ContentId.ContentID)
			{
				Target = Targets[i];
			}
		}
		
		// While Target is null, or when this condition is true but scriptNum is not 8, the effect is
		// hidden.
		if(script_Help.GetTrackerState() && Target != null && Target.transform.animation.IsPlaying("enter") && !script_Base.OceanMap && !script_Base.profile)
		{
			if(script_Marker.scriptNum == 8)
			{
				RenderControl(true);
			}
			else
			{
				RenderControl(false);
			}
		}
		else
		{
			RenderControl(false);
		}
	}
	
	void RenderControl(bool flag)
	{
		if(flag)
		{
			SetRenderControl(true);
			
			foreach(ParticleSystem ps in particleSystems)
			{
				if(ps != null)
				{
					// Only the first shown frame, while isPlay is still false, starts the systems
					// and the sound. With no particle systems the sound never starts.
					if(!ps.isPlaying && !isPlay)
					{
						ps.Play();
						if(!transform.audio.isPlaying)
						{
							transform.audio.Play();
						}
					}
				}
			}
			isPlay = true;
		}
		else
		{
			SetRenderControl(false);
			
			foreach(ParticleSystem ps in particleSystems)
			{
				if(ps != null)
				{
					if(!ps.isStopped)
					{
						ps.Stop();
						ps.Clear();
					}
				}
			}
			// The sound stops even when the particle systems have already finished on their own.
			if(transform.audio.isPlaying)
			{
				transform.audio.Stop();
			}
			isPlay = false;
		}
	}
	
	void SetRenderControl(bool flag) 
	{
		Renderer[] renders = transform.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renders) 
		{
			r.enabled = flag;
		}
	}
}
