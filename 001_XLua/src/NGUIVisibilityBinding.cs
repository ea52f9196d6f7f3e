/*
 * Boolean visibility binding that hands all work to an NGUIVisibilityControl, which Awake attaches
 * to this game object. Each applied value is reported through OnVisibleChange after the control
 * has been updated.
 */
using UnityEngine;
using EZData;
using System;

public class NGUIVisibilityBinding : BooleanBinding, IVisibilityBinding {
	private NGUIVisibilityControl _nvc = new NGUIVisibilityControl();
	
	public event Action<bool> OnVisibleChange;
	
	public bool Visible {
		get { return _nvc.Visible; }
	}
	
	public bool ObjectVisible {
		get { return _nvc.ObjectVisible; }
	}
	
	public bool ComponentVisible {
		get { return _nvc.ComponentVisible; }
	}
	
	public void InvalidateParent() {
		_nvc.InvalidateParent();
	}
	
	void Awake() {
		_nvc.Awake(gameObject);
	}
	
	protected override void ApplyNewValue(bool newValue) {
		_nvc.ApplyNewValue(newValue);
		if (OnVisibleChange != null)
		{
			OnVisibleChange(newValue);
		}
	}
}
