/*
 * Build makes three roots (GameMaster, Canvas and GameField) and puts the cell template under a
 * Prefabs root of its own. It then stores in the scripts' fields the parts each one refers to, and
 * links buttons, the slider and the toggles to their handlers. Make keeps each root inactive, so
 * no Awake runs while components are added. Only the three last SetActive calls start the scripts,
 * and Prefabs is never activated. MakeButton, MakeNumber and MakeDialog build the shapes that
 * repeat, and Load reads text files that sit beside the program.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects the game's scene would hold, inactive until they are wired and then
/// activated, as a scene load does, so every Awake sees its fields. The art is blank.
/// </summary>
public static class Scene
{
	// The swatch colours, the same as the cells' colours in GameCellAction.
	static readonly Color[] itsSwatchColors = {
		new Color( 0.9f, 0.0f, 0.0f ), new Color( 0.2f, 0.7f, 0.0f ), new Color( 0.25f, 0.5f, 1.0f ),
		new Color( 0.0f, 0.7f, 0.7f ), new Color( 0.8f, 0.0f, 0.8f ), new Color( 0.8f, 0.6f, 0.0f ),
		new Color( 0.7f, 0.7f, 0.7f ),
	};

	public static void Build()
	{
		// Reset empties the host's list of objects first, so objects from an earlier Build are not
		// found by Program's lookups.
		Host.Reset();
		// The three sprite providers share this one 512 by 512 texture.
		var theTexture = new Texture2D( 512, 512 );

		//==== ゲームマスター ====//
		GameObject theMaster = Make( "GameMaster", null );
		var theMasterController = theMaster.AddComponent<GameMasterController>();
		theMaster.AddComponent<MouseClickDispatcher>();
		theMaster.AddComponent<GameSpriteProvider>().itsBaseTexture = theTexture;
		theMaster.AddComponent<MenuSpriteProvider>().itsBaseTexture = theTexture;
		theMaster.AddComponent<DialogSpriteProvider>().itsBaseTexture = theTexture;
		theMaster.AddComponent<AudioSource>();
		var thePlayer = theMaster.AddComponent<AudioClipPlayer>();
		thePlayer.itsHitClip = new AudioClip( "Hit" );
		thePlayer.itsHitVolume = 1f;
		thePlayer.itsLoseClip = new AudioClip( "Lose" );
		thePlayer.itsLoseVolume = 1f;
		thePlayer.itsEndClip = new AudioClip( "End" );
		thePlayer.itsEndVolume = 1f;
		thePlayer.itsOutClip = new AudioClip( "Out" );
		thePlayer.itsOutVolume = 1f;

		//==== キャンバス ====//
		GameObject theCanvas = Make( "Canvas", null );
		// Load reads Version.txt from the program's base directory, and File.ReadAllText throws if
		// the file is not there.
		theCanvas.AddComponent<MenuPanelSetup>().itsVersionText = Load( "Version.txt" );
		theCanvas.AddComponent<TimerPanelSetup>();
		theCanvas.AddComponent<HelpPanelSetup>();
		theCanvas.AddComponent<SettingPanelSetup>();

		GameObject theMenu = Make( "MenuPanel", theCanvas );
		Make( "VersionField", theMenu ).AddComponent<Text>();
		Make( "TitleImage", theMenu ).AddComponent<Image>();
		// The menu buttons start non-interactable; they can be switched later through the
		// UiButtonSwitcher that MakeButton adds.
		MakeButton( "StartButton", theMenu, false ).onClick.AddListener( theMasterController.CommandStart );
		MakeButton( "SettingButton", theMenu, false ).onClick.AddListener( theMasterController.CommandSetting );
		MakeButton( "HelpButton", theMenu, false ).onClick.AddListener( theMasterController.CommandHelp );
		MakeButton( "QuitButton", theMenu, false ).onClick.AddListener( theMasterController.CommandQuit );

		GameObject theTimerPanel = Make( "TimerPanel", theCanvas );
		// The two timers sit one unit apart in y, and MakeNumber makes both inactive.
		MakeNumber( "LongTimer", theTimerPanel, 0f );
		MakeNumber( "ShortTimer1", theTimerPanel, -1f );
		// The result text starts inactive.
		Make( "ResultText", theTimerPanel, false ).AddComponent<Text>();

		//==== 設定ダイアログ ====//
		GameObject theSetting = Make( "SettingPanel", theCanvas );
		// The setting controls are built under this dialog's content, so they stay inactive until
		// the dialog shows that content.
		DialogAction theSettingDialog = MakeDialog( theSetting, "SettingContent" );
		var theSettingManager = theSetting.AddComponent<SettingManager>();
		var theColorSet = theSetting.AddComponent<ColorSetSelector>();
		var theVolumeSetting = theSetting.AddComponent<AudioVolumeSettingSd>();
		var theVolume = theSetting.AddComponent<AudioVolumeManager>();
		theVolume.itsPrefsKey = "UserPrefs_AudioVolume";
		theVolume.itsDefaultPosition = 800;
		theSetting.AddComponent<LoopAudio>();
		theSetting.AddComponent<AudioSource>().clip = new AudioClip( "VolumeTest" );
		var theSizeSelector = theSetting.AddComponent<ScreenSizeSelectorTg>();
		GameObject theSettingContent = theSettingDialog.itsContent;

		GameObject theColorGroup = Make( "ColorSetGroup", theSettingContent );
		// The loop bound of 7 matches the number of swatch colours; each cell gets an index into
		// the selector array.
		for ( int i = 0; i < 7; i++ ) {
			GameObject theCell = Make( "Cell" + i, theColorGroup );
			theCell.AddComponent<Image>().color = itsSwatchColors[i];
			Make( "Overlay", theCell ).AddComponent<Image>();
			GameObject theSelector = Make( "Selector", theCell );
			theSelector.AddComponent<Image>();
			// This receiver keeps itsTargetType at 0, so it passes clicks on only once something
			// sets it to 1.
			theSelector.AddComponent<MouseClickReceiver>();
			theColorSet.itsSelector[i] = theSelector.AddComponent<ColorSelectorAction>();
		}

		GameObject theVolumeGroup = Make( "AudioVolumeGroup", theSettingContent );
		GameObject theSliderObject = Make( "AudioVolumeSlider", theVolumeGroup );
		var theSlider = theSliderObject.AddComponent<Slider>();
		// The slider's top value is 1000, and the values Program's drag command sets are on this
		// scale.
		theSlider.maxValue = 1000f;
		// Every change of value, including one set by a drag command, goes to ChangeAudioVolume.
		theSlider.onValueChanged.AddListener( theVolumeSetting.ChangeAudioVolume );
		// The names "Background", "Fill Area/Fill" and "Handle Slide Area/Handle" are the paths
		// UiSpriteUtil.SetupSliderT looks up; with another name, Find gives null and setting the
		// sprite fails.
		Make( "Background", theSliderObject ).AddComponent<Image>();
		Make( "Fill", Make( "Fill Area", theSliderObject ) ).AddComponent<Image>();
		Make( "Handle", Make( "Handle Slide Area", theSliderObject ) ).AddComponent<Image>();
		theVolumeSetting.itsAudioVolumeSlider = theSlider;
		theVolumeSetting.itsAudioVolumeDisplay = Make( "AudioVolumeText", theVolumeGroup ).AddComponent<Text>();

		GameObject theSizeGroup = Make( "ScreenSizeGroup", theSettingContent );
		var theToggleGroup = theSizeGroup.AddComponent<ToggleGroup>();
		// The width and height arrays are read by the same index as the toggles. Host.Reset sets a
		// 1024x768 screen, so ScreenSizeSelectorTg.Start turns on only the middle toggle.
		theSizeSelector.itsScreenWidth = new[] { 800, 1024, 1280 };
		theSizeSelector.itsScreenHeight = new[] { 600, 768, 960 };
		theSizeSelector.itsScreenSizeToggle = new Toggle[3];
		for ( int i = 0; i < 3; i++ ) {
			// For the first entry, the object is named "Size800x600" and its label reads
			// "800x600".
			string theSize = theSizeSelector.itsScreenWidth[i] + "x" + theSizeSelector.itsScreenHeight[i];
			GameObject theToggleObject = Make( "Size" + theSize, theSizeGroup );
			var theToggle = theToggleObject.AddComponent<Toggle>();
			// Because the toggles share a ToggleGroup, turning one on turns the others off.
			theToggle.group = theToggleGroup;
			theToggle.onValueChanged.AddListener( theSizeSelector.ChangeScreenSize );
			// The Checkmark sits under Background to match the "Background/Checkmark" path that
			// SetupToggleT finds.
			GameObject theBackground = Make( "Background", theToggleObject );
			theBackground.AddComponent<Image>();
			Make( "Checkmark", theBackground ).AddComponent<Image>();
			Make( "Label", theToggleObject ).AddComponent<Text>().text = theSize;
			theSizeSelector.itsScreenSizeToggle[i] = theToggle;
		}

		Button theSettingClose = MakeButton( "CloseButton", theSettingContent, false );
		theSettingClose.onClick.AddListener( theSettingDialog.CloseDialog );
		// This GetComponent finds a switcher because MakeButton added one to every button.
		theSettingManager.itsCloseButton = theSettingClose.GetComponent<UiButtonSwitcher>();

		//==== ヘルプダイアログ ====//
		GameObject theHelp = Make( "HelpPanel", theCanvas );
		DialogAction theHelpDialog = MakeDialog( theHelp, "HelpContent" );
		var theHelpManager = theHelp.AddComponent<HelpManager>();
		GameObject theHelpContent = theHelpDialog.itsContent;
		theHelpManager.itsHelpField = Make( "HelpText", theHelpContent ).AddComponent<Text>();
		Make( "PageLine", theHelpContent ).AddComponent<Image>();
		for ( int i = 0; i < 4; i++ ) {
			// The loop keeps a copy of the index, because the for loop has one i for all its
			// turns; a lambda that captured i would read 4 on every click.
			int thePage = i;
			// This loads Help1.txt to Help4.txt into indexes 0 to 3.
			theHelpManager.itsHelpText[i] = Load( "Help" + ( i + 1 ) + ".txt" );
			// Unlike the other buttons, the page buttons start interactable.
			Button thePageButton = MakeButton( "Page" + ( i + 1 ) + "Button", theHelpContent, true );
			thePageButton.onClick.AddListener( () => theHelpManager.MovePage( thePage ) );
			theHelpManager.itsPageButton[i] = thePageButton.GetComponent<UiButtonSwitcher>();
		}
		// A second "CloseButton" exists under the setting content; a plain "click CloseButton"
		// reaches whichever close button is active and made first, and "HelpContent/CloseButton"
		// names this one.
		Button theHelpClose = MakeButton( "CloseButton", theHelpContent, false );
		theHelpClose.onClick.AddListener( theHelpDialog.CloseDialog );
		theHelpManager.itsCloseButton = theHelpClose.GetComponent<UiButtonSwitcher>();

		//==== ゲームフィールド ====//
		GameObject theField = Make( "GameField", null );
		var theFieldController = theField.AddComponent<GameFieldController>();
		GameObject theTimer = Make( "GameTimer", theField );
		theTimer.transform.localPosition = new Vector3( 11f, 1f );
		theFieldController.itsGameTimer = theTimer.AddComponent<GameTimerController>();
		theFieldController.itsGameTimer.itsTimerPanel = theTimerPanel.transform;
		Make( "ShortTime", theTimer ).AddComponent<SpriteRenderer>();
		// LongTime sits 0.4 above ShortTime.
		Make( "LongTime", theTimer ).AddComponent<SpriteRenderer>().transform.localPosition = new Vector3( 0f, 0.4f );
		Make( "LimitTime", theTimer ).AddComponent<SpriteRenderer>();
		GameObject theTurns = Make( "TurnDisplay", theField );
		theTurns.transform.localPosition = new Vector3( 13f, 8f );
		theFieldController.itsTurnDisplay = theTurns.AddComponent<TurnDisplayController>();
		Make( "TurnOrb1", theTurns ).AddComponent<SpriteRenderer>();

		//== プレハブは非アクティブな入れ物の下に置く ==//
		GameObject theCellPrefab = Make( "GameCell", Make( "Prefabs", null ) );
		theCellPrefab.AddComponent<SpriteRenderer>();
		theCellPrefab.AddComponent<GameCellController>();
		theCellPrefab.AddComponent<GameCellAction>();
		// Setting the target type to 1 lets each cell copied from this template pass clicks on.
		theCellPrefab.AddComponent<MouseClickReceiver>().itsTargetType = 1;
		Make( "CellOverlay", theCellPrefab ).AddComponent<SpriteRenderer>();
		theFieldController.itsGameCellPrefab = theCellPrefab;

		theMasterController.itsMenuPanel = theMenu;
		theMasterController.itsGameField = theFieldController;
		theMasterController.itsSettingDialog = theSettingDialog;
		theMasterController.itsHelpDialog = theHelpDialog;

		//==== シーンの読み込み ====//
		theMaster.SetActive( true );
		theCanvas.SetActive( true );
		theField.SetActive( true );
	}


	// A root object starts inactive until the scene is wired.
	static GameObject Make( string theName, GameObject theParent, bool isActive = true )
	{
		// Making a GameObject registers it with the host, in the order Program's lookups search.
		var theObject = new GameObject( theName );
		if ( theParent == null ) {
			// While a root is inactive, each AddComponent on it or under it calls no Awake.
			theObject.SetActive( false );
		}
		else {
			// The parent is set before the child's active flag. The new parent's tree is inactive
			// during Build, so this wakes nothing.
			theObject.transform.parent = theParent.transform;
			theObject.SetActive( isActive );
		}
		return theObject;
	}


	static Button MakeButton( string theName, GameObject theParent, bool isInteractable )
	{
		GameObject theObject = Make( theName, theParent );
		theObject.AddComponent<Image>();
		theObject.AddComponent<UiButtonSwitcher>();
		var theButton = theObject.AddComponent<Button>();
		theButton.interactable = isInteractable;
		return theButton;
	}


	// Three digits, the dot, and the last digit; hidden until a game.
	static void MakeNumber( string theName, GameObject theParent, float theY )
	{
		// The number object starts inactive, so it stays hidden until a game.
		GameObject theObject = Make( theName, theParent, false );
		theObject.transform.localPosition = new Vector3( 0f, theY );
		theObject.AddComponent<NumberDisplay>();
		string[] theParts = { "Digit1", "Digit2", "Digit3", "Dot", "Digit4" };
		for ( int i = 0; i < theParts.Length; i++ ) {
			// The parts sit 0.3 apart in x (0, 0.3, 0.6, 0.9 and 1.2); NumberDisplay skips "Dot"
			// and so reads four digit images in this order.
			Make( theParts[i], theObject ).AddComponent<Image>().transform.localPosition = new Vector3( i * 0.3f, 0f );
		}
	}


	// A hidden backdrop over the screen and the dialog's inactive content.
	static DialogAction MakeDialog( GameObject thePanel, string theContentName )
	{
		// The backdrop is transparent black and starts disabled.
		var theBack = thePanel.AddComponent<Image>();
		theBack.color = new Color( 0f, 0f, 0f, 0f );
		theBack.enabled = false;
		var theDialog = thePanel.AddComponent<DialogAction>();
		theDialog.itsBackImage = theBack;
		// The dialog's content starts inactive under the panel.
		theDialog.itsContent = Make( theContentName, thePanel, false );
		return theDialog;
	}


	static TextAsset Load( string theFileName )
	{
		// Each call returns a new TextAsset holding the whole file.
		return new TextAsset( File.ReadAllText( Path.Combine( AppContext.BaseDirectory, theFileName ) ) );
	}
}
