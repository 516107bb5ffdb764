/*
 * Animates one character-select slot in a menu. ShowSlot slides the slot between y 1100 and 0, and
 * SlotReady slides it between 0 and -1100 while toggling the pulsing button. Both slide coroutines
 * flip the same visibility flag, so each call reverses the direction of the last move.
 * SelectCharacter cycles the player's costume through the game manager with an arrow animation and
 * a 0.3 s cooldown, and the background methods pick menu sprites for that costume.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PlayerSlot : MonoBehaviour
{
	/// <summary>
	/// Seconds each slide takes, since progress advances by deltaTime divided by it.
	/// </summary>
	public float speed;

	public Text backgroundText;

	private bool _visible;
	private RectTransform _transform;

	public Image leftArrow;
	public Image rightArrow;
	
	public Image button;
	public Text buttonText;

	public Image background;

	private bool _selectionPossible = true;
	private bool _animateButton = true;

	private float _buttonScaleAmount = .1f;

	void Start()
	{
		_transform = GetComponent<RectTransform>();
	}

	void Update()
	{
		if (!_animateButton)
		{
			return;
		}


		// Scale swings between 1.0 and 1.2 around 1.1, one full pulse every 4 s.
		float scale = 1 + _buttonScaleAmount + Mathf.Sin(Time.time * (Mathf.PI * 0.5f)) * _buttonScaleAmount;
		button.rectTransform.localScale = new Vector2(scale, scale);
	}

	public void SetBackgroundGrey()
	{
		background.sprite = GM_GameManager.instance.gm_Menu.greyBG;
	}

	public void SetBackgroundColour(int playerID)
	{
		background.sprite = GM_GameManager.instance.gm_Menu.GetCharacterBackground(GM_GameManager.instance.GetPlayerSkin(playerID));
	}

	public void ShowSlot()
	{
		_animateButton = true;
		// Stopping first means a repeated call restarts the slide instead of running two slides at
		// once.
		StopCoroutine("MoveSlot");
		StartCoroutine("MoveSlot");
	}

	public void SlotReady()
	{
		// Readying stops the pulse and plays a press bounce; a second call turns the pulse back
		// on.
		if (_animateButton)
		{
			_animateButton = false;
			StartCoroutine("AnimateButtonPressed");
		}
		else
		{
			_animateButton = true;
		}
		StopCoroutine("MoveReady");
		StartCoroutine("MoveReady");
	}

	private IEnumerator AnimateButtonPressed()
	{
		float time = 0f;
		float animationSpeed = 8;

		button.rectTransform.localScale = Vector2.one;
		buttonText.rectTransform.localScale = Vector2.one;

		while (time <= 1)
		{
			// Scale dips to 0.5 at the midpoint and returns to 1; at speed 8 the bounce takes
			// about 1/8 s.
			float scale = 1 - Mathf.Sin(Mathf.PI * (time)) * .5f;

			button.rectTransform.localScale = Vector2.one * scale;
			buttonText.rectTransform.localScale = Vector2.one * scale;

			time += Time.deltaTime * animationSpeed;
			yield return null;
		}

		button.rectTransform.localScale = Vector2.one;
		buttonText.rectTransform.localScale = Vector2.one;
	}

	IEnumerator MoveSlot()
	{
		// Hidden sits at y 1100; 0 is on screen.
		float from = _visible ? 0 : 1100;
		float to = _visible ? 1100 : 0;

		float currentTime = 0f;
		_visible = !_visible;

		while (currentTime <= 1)
		{
			// Squaring the progress eases in, starting slow and speeding up toward the end.
			float newY = Mathf.Lerp(from, to, Mathf.Pow(currentTime, 2));
			{
				_transform.anchoredPosition = new Vector2(_transform.anchoredPosition.x, newY);
				currentTime += Time.deltaTime / speed;
				yield return null;
			}
		}
		_transform.anchoredPosition = new Vector2(_transform.anchoredPosition.x, to);
		// Only an arrival on screen shakes the camera and plays the enter sound.
		if (to == 0)
		{
			GM_GameManager.instance.gm_Menu.root.ShakeCam();
			GM_GameManager.instance.gm_Menu.sounds.PlayEnter();
		}
	}

	public void SetBackgroundText(string text)
	{
		backgroundText.text = text;
	}

	public bool isVisible()
	{
		return _visible;
	}

	public void LoadColourFromPrevGame(int playerID)
	{
		GetComponent<Image>().sprite = GM_GameManager.instance.gm_Menu.GetCharacterImage(GM_GameManager.instance.GetPlayerSkin(playerID));
		background.sprite = GM_GameManager.instance.gm_Menu.GetCharacterBackground(GM_GameManager.instance.GetPlayerSkin(playerID));
	}

	public void SelectCharacter(int direction, int playerID, bool justConnected)
	{
		if (!_selectionPossible)
			return;

		// -1 marks a player who has no costume yet.
		int id = (int)GM_GameManager.instance.GetPlayerSkin(playerID);
		int count = 4;

		if (id == -1)
		{
			// A first selection just shows costume 0, with no arrow animation, sound or cooldown.
			id = 0;
			GM_GameManager.instance.SetPlayerSkin(playerID, (GM_GameManager.Costumes)id);
			GetComponent<Image>().sprite = GM_GameManager.instance.gm_Menu.GetCharacterImage(GM_GameManager.instance.GetPlayerSkin(playerID));
		}
		else
		{
			// Unity's Mathf.Sign returns 1 for 0, so a direction of 0 steps forward.
			id += (int)Mathf.Sign(direction);
			StartCoroutine(AnimateArrow(direction));
			GM_GameManager.instance.gm_Menu.sounds.PlayCharacterSelect();

			// Wraps over four costumes: from 3, stepping +1 gives 4 and becomes 0; from 0,
			// stepping -1 gives -1 and becomes 3.
			if (id < 0)
			{
				id = count - 1;
			}
			if (id >= count)
			{
				id = 0;
			}

			GM_GameManager.instance.SetPlayerSkin(playerID, (GM_GameManager.Costumes)id);
			GetComponent<Image>().sprite = GM_GameManager.instance.gm_Menu.GetCharacterImage(GM_GameManager.instance.GetPlayerSkin(playerID));
			_selectionPossible = false;
			// Blocks further steps for 0.3 s so a held stick moves one costume at a time.
			Invoke("EnableSelection", .3f);
		}
	}

	private void EnableSelection()
	{
		_selectionPossible = true;
	}

	IEnumerator MoveReady()
	{
		var from = _visible ? 0 : -1100;
		var to = _visible ? -1100 : 0;

		float currentTime = 0f;

		// The submit sound plays only when leaving y 0.
		if (from == 0)
		{
			GM_GameManager.instance.gm_Menu.sounds.PlaySubmit();
		}

		_visible = !_visible;

		while (currentTime <= 1)
		{
			// t²/(t² + (1-t)²) eases in and out: at t 0.5 it gives 0.25/0.5 = 0.5, the halfway
			// point.
			float newY = Mathf.Lerp(from, to, Mathf.Pow(currentTime, 2) / (Mathf.Pow(currentTime, 2) + Mathf.Pow(1 - currentTime, 2)));
			{
				_transform.anchoredPosition = new Vector2(_transform.anchoredPosition.x, newY);
				currentTime += Time.deltaTime / speed;
				yield return null;
			}
		}
		_transform.anchoredPosition = new Vector2(_transform.anchoredPosition.x, to);
	}

	private IEnumerator AnimateArrow(int direction)
	{
		const float animationTime = 0.3f;
		const float arrowScaleForce = 0.4f;
		const float arrowAlphaForce = 0.6f;

		float time = 0f;
		while (time <= 1)
		{
			// Over 0.3 s the arrow fades to alpha 0.4 and grows to 1.4 at the midpoint, then is
			// reset to full size and opacity.
			float alpha = 1 - Mathf.Sin(Mathf.PI * (time)) * arrowAlphaForce;
			float scale = 1 + Mathf.Sin(Mathf.PI * (time)) * arrowScaleForce;

			if (direction < 0)
			{
				leftArrow.color = new Color(1, 1, 1, alpha);
				leftArrow.rectTransform.localScale = new Vector2(scale, scale);
			}
			else
			{
				rightArrow.color = new Color(1, 1, 1, alpha);
				rightArrow.rectTransform.localScale = new Vector2(scale, scale);
			}

			time += Time.deltaTime / animationTime;
			yield return null;
		}

		if (direction < 0)
		{
			leftArrow.color = new Color(1, 1, 1, 1f);
			leftArrow.rectTransform.localScale = new Vector2(1f, 1f);
		}
		else
		{
			rightArrow.color = new Color(1, 1, 1, 1f);
			rightArrow.rectTransform.localScale = new Vector2(1f, 1f);
		}
	}
}
