/*
 * Runs the options dialog. Awake finds the title and label text meshes, the OK and credits
 * buttons, the two volume sliders and the hints checkbox by child name, and hooks the button and
 * checkbox events. Start hooks the slider events and then turns all four labels black after the
 * base setup. The OK handler pops this dialog from InGameDialogsManager and destroys its object;
 * the other handlers receive their events but change no state.
 */
using UnityEngine;

public class DialogOptions : BaseGUIElement
{
	private DialogButton buttonOK;
	private DialogButton buttonCredits;

	private TextMesh textMeshDialogTitle;
	private TextMesh textMeshDialogMusicVolume;
	private TextMesh textMeshDialogSoundVolume;
	private TextMesh textMeshDialogHints;

	private DialogSlider sliderMusicVolume;
	private DialogSlider sliderSoundsVolume;

	private DialogCheckbox hintsCheckbox;

	public override void Awake()
	{
		base.Awake();
		
		// Each lookup needs a child with this exact name that carries the given component. A
		// missing child makes FindChild return null, and the GetComponent call on it then throws.
		buttonOK = transform.FindChild( "DialogButtonOK" ).GetComponent<DialogButton>();	
		buttonCredits = transform.FindChild( "DialogButtonCredits" ).GetComponent<DialogButton>();
		
		textMeshDialogMusicVolume = transform.FindChild( "TitleVolumeMusic" ).GetComponent<TextMesh>();
		textMeshDialogSoundVolume = transform.FindChild( "TitleVolumeSounds" ).GetComponent<TextMesh>();
		textMeshDialogTitle = transform.FindChild( "Title" ).GetComponent<TextMesh>();
		// The hints label sits under the checkbox child, so this lookup goes two levels down.
		textMeshDialogHints = transform.FindChild( "Checkbox1" ).transform.FindChild( "Label" ).GetComponent<TextMesh>();

		hintsCheckbox = transform.FindChild( "Checkbox1" ).GetComponent<DialogCheckbox>();
		// Hooked in Awake, so the handler is attached as soon as the object wakes, before Start
		// runs.
		hintsCheckbox.OnCheckboxSelected +=
			new DialogCheckbox.CheckboxSelectedHandler( OnCheckboxSelected );

		sliderMusicVolume = transform.FindChild( "DialogSliderMusicVolume" ).GetComponent<DialogSlider>();
		sliderSoundsVolume = transform.FindChild( "DialogSliderSoundVolume" ).GetComponent<DialogSlider>();
		
		buttonOK.OnButtonClick += new DialogButton.ButtonOnClickHandler( OnButtonOKClicked );
		buttonCredits.OnButtonClick +=
		new DialogButton.ButtonOnClickHandler( OnButtonCreditsClicked );
	}
	
	// Use this for initialization
	public override void Start()
	{
		// The sliders are hooked in Start, which runs after every object's Awake, while the
		// buttons and checkbox were hooked in Awake.
		sliderMusicVolume.OnSliderChangeValue +=
			new DialogSlider.SliderChangeValueHandler( OnMusicChange );
		sliderSoundsVolume.OnSliderChangeValue +=
			new DialogSlider.SliderChangeValueHandler( OnSoundChange );

		base.Start();

		// The colours are set after base.Start, so they are the last colour values applied during
		// start-up. Reading renderer.material gives this object its own material instance.
		textMeshDialogTitle.renderer.material.color = Color.black;
		textMeshDialogMusicVolume.renderer.material.color = Color.black;
		textMeshDialogSoundVolume.renderer.material.color = Color.black;
		textMeshDialogHints.renderer.material.color = Color.black;
	}
	
	// Update is called once per frame
	public override void Update()
	{
		base.Update();
	}

	public void OnButtonOKClicked( DialogButton sender )
	{
		// The dialog is popped first so the manager no longer holds it. Destroy then removes the
		// object at the end of the frame.
		InGameDialogsManager.Instance().PopDialog();
		Destroy( gameObject );
	}

	public void OnButtonCreditsClicked( DialogButton sender )
	{	
	}
	
	public void OnMusicChange( DialogSlider slider, float volume )
	{
	}
	
	public void OnSoundChange( DialogSlider slider, float volume )
	{
	}

	public void OnCheckboxSelected( DialogCheckbox checkbox )
	{
		// Acts only when the sender is the hints checkbox and that checkbox is now selected.
		if (   (hintsCheckbox == checkbox)	&&	hintsCheckbox.checboxSelected )
		{
		}
	}
}
