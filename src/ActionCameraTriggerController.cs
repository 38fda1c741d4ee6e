/*
 * A level element that turns the action camera on when a vehicle enters and off at a second
 * trigger; the object's name decides which role it plays. Camera spots come from child transform
 * positions and are kept in camPositions. Saving flattens them into float triples in the level
 * parameters, and loading rebuilds them. Yellow marker children then replace the original
 * children. The triggered flag blocks repeat entries until the vehicle leaves.
 */
using System;
using System.Collections.Generic;
using ParkingGame.Gameplay;
using ParkingGame.Levels;
using UnityEngine;

public class ActionCameraTriggerController : LevelElement
{
	public Vector3[] camPositions;

	public List<GameObject> spawnedCameraPositionObjects;

	public int camerasAmount;

	public bool triggered;

	public float[][] disassembledVectors;

	public void Start()
	{
		// Only the in-trigger gathers positions from its children at start; other instances keep
		// whatever camPositions and camerasAmount already hold.
		if (base.gameObject.name == "Trials_ActionCamInTrigger")
		{
			this.GetPositionsFromChildren();
			if (this.disassembledVectors == null)
			{
				this.disassembledVectors = new float[this.camerasAmount][];
			}
			if (this.camPositions == null)
			{
				this.camPositions = new Vector3[this.camerasAmount];
			}
		}
		this.ReplaceChildrenWithSavedCamPositions();
	}

	public void OnTriggerEnter(Collider collider)
	{
		// Entry is ignored while triggered is set, so a vehicle must exit before it can fire
		// again.
		if (collider.gameObject.layer == LayerMask.NameToLayer("Vehicle") && !this.triggered)
		{
			this.triggered = true;
			if (ActionCameraController.Instance != null)
			{
				// With the minimum of 0 set in the controller's Start, any velocity above zero
				// triggers.
				if (base.gameObject.name == "Trials_ActionCamInTrigger" && GameManager.Instance.Vehicle.Velocity > ActionCameraController.Instance.minSpeedForActionCamTrigger)
				{
					if (this.camerasAmount > 0)
					{
						// Range with int bounds excludes the maximum, so 3 positions give an index
						// of 0, 1 or 2.
						int cameraIndex = UnityEngine.Random.Range(0, this.camerasAmount);
						ActionCameraController.Instance.cam.gameObject.transform.position = this.camPositions[cameraIndex];
					}
					ActionCameraController.Instance.ActivateActionCam();
				}
				if (base.gameObject.name == "Trials_ActionCamOutTrigger")
				{
					ActionCameraController.Instance.DisactivateActionCam(false);
				}
			}
		}
	}

	public void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.layer == LayerMask.NameToLayer("Vehicle"))
		{
			this.triggered = false;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.ClearSpawnedObjects();
	}

	public void ClearSpawnedObjects()
	{
		for (int i = 0; i < this.spawnedCameraPositionObjects.Count; i++)
		{
			UnityEngine.Object.DestroyImmediate(this.spawnedCameraPositionObjects[i].gameObject);
		}
		this.spawnedCameraPositionObjects.Clear();
	}

	protected override void ElementParametersSaving()
	{
		base.ElementParametersSaving();
		if (this.elementParameters == null)
		{
			this.elementParameters = new Dictionary<object, object>();
		}
		// Positions are re-read from the children just before saving, so markers moved in the
		// scene are what gets stored.
		this.GetPositionsFromChildren();
		this.TurnVectorsIntoFloats();
		this.elementParameters["vectorFloats"] = this.disassembledVectors;
		this.elementParameters["cameraAmount"] = this.camerasAmount;
	}

	protected override void ElementParametersLoaded()
	{
		base.ElementParametersLoaded();
		if (this.elementParameters != null)
		{
			// Both keys must be present with exactly these types, or the lookup or the cast
			// throws.
			this.disassembledVectors = (float[][])this.elementParameters["vectorFloats"];
			this.camerasAmount = (int)this.elementParameters["cameraAmount"];
			this.TurnFloatsIntoVectors();
			this.ReplaceChildrenWithSavedCamPositions();
		}
	}

	private void GetPositionsFromChildren()
	{
		// The result includes this object's own transform at index 0 plus all descendants, so
		// index 0 is skipped; two child markers give camerasAmount 2.
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		this.camPositions = new Vector3[componentsInChildren.Length - 1];
		this.camerasAmount = componentsInChildren.Length - 1;
		for (int i = 1; i < componentsInChildren.Length; i++)
		{
			this.camPositions[i - 1] = componentsInChildren[i].position;
			UnityEngine.Debug.Log("Added to save: " + this.camPositions[i - 1]);
		}
	}

	private void TurnVectorsIntoFloats()
	{
		if (this.disassembledVectors == null || this.disassembledVectors.Length != this.camerasAmount)
		{
			this.disassembledVectors = new float[this.camerasAmount][];
		}
		if (this.camPositions == null || this.camPositions.Length == 0)
		{
			this.camPositions = new Vector3[this.camerasAmount];
		}
		for (int i = 0; i < this.camerasAmount; i++)
		{
			this.disassembledVectors[i] = new float[]
			{
				this.camPositions[i].x,
				this.camPositions[i].y,
				this.camPositions[i].z
			};
		}
	}

	private void TurnFloatsIntoVectors()
	{
		if (this.disassembledVectors == null || this.disassembledVectors.Length == 0)
		{
			this.disassembledVectors = new float[this.camerasAmount][];
		}
		if (this.camPositions == null || this.camPositions.Length != this.camerasAmount)
		{
			this.camPositions = new Vector3[this.camerasAmount];
		}
		for (int i = 0; i < this.camerasAmount; i++)
		{
			// Each stored entry must hold at least three floats, read as x, y and z.
			this.camPositions[i] = new Vector3(this.disassembledVectors[i][0], this.disassembledVectors[i][1], this.disassembledVectors[i][2]);
		}
	}

	private void ReplaceChildrenWithSavedCamPositions()
	{
		// Tracked markers and then all remaining children are destroyed at once, so only one set
		// of markers exists. New markers are built from camPositions, so that array must hold
		// camerasAmount entries.
		this.ClearSpawnedObjects();
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 1; i < componentsInChildren.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(componentsInChildren[i].gameObject);
		}
		for (int j = 0; j < this.camerasAmount; j++)
		{
			GameObject marker = new GameObject();
			marker.transform.position = this.camPositions[j];
			this.spawnedCameraPositionObjects.Add(marker);
			marker.AddComponent<DrawBounds>();
			marker.GetComponent<DrawBounds>().bounds.size = Vector3.one;
			marker.GetComponent<DrawBounds>().gizmoColorBase = Color.yellow;
			marker.transform.parent = base.transform;
			marker.name = "Camera Position";
		}
	}
}
