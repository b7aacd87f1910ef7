/*
 * Acts as a UI button that responds on pointer down rather than on click. A left press on an
 * active, interactable button fires the animator's "Pressed" trigger and invokes the serialized
 * onClick event 0.1 s later, after the press animation has started.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class AnimatedButton : UIBehaviour, IPointerDownHandler
{
	private Animator m_animator;
	public bool interactable = true;

  [Serializable]
  public class ButtonClickedEvent : UnityEvent {}

  /// <summary>
  /// Serialized so listeners can be wired in the Inspector; the onClick setter replaces the whole
  /// event object.
  /// </summary>
  [SerializeField]
  private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

	protected override void Start() 
	{
		base.Start();
		m_animator = GetComponent<Animator>();
	}

  public ButtonClickedEvent onClick
  {
    get { return m_OnClick; }
    set { m_OnClick = value; }
  }


	public virtual void OnPointerDown(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left || !interactable)
			return;

		Press();
	}


  private void Press()
  {
      // IsActive is false while the component or its GameObject is inactive, and then neither the
      // animation nor the click happens.
      if (!IsActive())
          return;

	m_animator.SetTrigger ("Pressed");

    Invoke("InvokeOnClickAction", 0.1f);
  }


    private void InvokeOnClickAction()
    {
        m_OnClick.Invoke();
    }

}
