using UnityEngine;

/// <summary>
/// Two-choice box laid over the battle (the tutorial's skip confirmation): a background with a
/// title and a message, and two buttons with their captions. It fades in while Visible and out
/// otherwise; FadeTimer is at its start once it is fully hidden. The buttons are usable only
/// while it is visible.
/// </summary>
public sealed class TouchOverlay
{
	private readonly GuiSprite background;
	private readonly GuiSprite buttonSprite1;
	private readonly GuiSprite buttonSprite2;
	private readonly R title;
	private readonly R message;
	private readonly R caption1;
	private readonly R caption2;
	private readonly ZD btnChoice1;
	private readonly ZD btnChoice2;
	private readonly Timer fadeTimer;
	private bool visible;

	/// <summary>
	/// closeTexture is accepted for the shape shared with the other dialogs; the box has no close
	/// button of its own, the second choice closes it.
	/// </summary>
	public TouchOverlay(Battle battle, CommonElements elements, Fixed width, Fixed height, FastTexture buttonTexture,
		FastTexture closeTexture, int depth, string titleText, string messageText, string choice1Text, string choice2Text)
	{
		World world = battle.Game.World;
		fadeTimer = new Timer();
		Color textColour = (battle.Game.SharedState.Side == ESide.Order) ? Global.Consts.UI.FontColour.OrderMenuInfoTextColour : Global.Consts.UI.FontColour.ChaosMenuInfoTextColour;
		FixedVector2 centre = new FixedVector2((Fixed)(Stage.ScreenWidth / 2), (Fixed)(Stage.ScreenHeight / 2));

		background = world.LabelPool.Acquire();
		background.Texture = elements.m_texPanelBackground;
		background.Width = width;
		background.Height = height;
		background.Order = depth;
		background.Position = centre;

		FixedVector2 textArea = new FixedVector2(width, height / (Fixed)4);
		title = new R(world, elements.FontMain, (Fixed)1, depth + 1, EHorizontalAlignment.Center);
		title.Set(centre - new FixedVector2((Fixed)0, height / (Fixed)3), textArea, titleText);
		title.SetColour(textColour);
		message = new R(world, elements.FontSmall, (Fixed)1, depth + 1, EHorizontalAlignment.Center);
		message.Set(centre, textArea, messageText);
		message.SetColour(textColour);

		FixedVector2 buttonsRow = centre + new FixedVector2((Fixed)0, height / (Fixed)3);
		buttonSprite1 = world.LabelPool.Acquire();
		buttonSprite1.Texture = buttonTexture;
		buttonSprite1.ResetSizeUniform();
		buttonSprite1.Order = depth + 1;
		buttonSprite1.Position = buttonsRow - new FixedVector2(width / (Fixed)4, (Fixed)0);
		buttonSprite2 = world.LabelPool.Acquire();
		buttonSprite2.Texture = buttonTexture;
		buttonSprite2.ResetSizeUniform();
		buttonSprite2.Order = depth + 1;
		buttonSprite2.Position = buttonsRow + new FixedVector2(width / (Fixed)4, (Fixed)0);
		btnChoice1 = ControlInfoBuilder.Create(buttonSprite1);
		btnChoice2 = ControlInfoBuilder.Create(buttonSprite2);

		FixedVector2 captionArea = new FixedVector2(buttonSprite1.Width, buttonSprite1.Height);
		caption1 = new R(world, elements.FontMain, (Fixed)1, depth + 2, EHorizontalAlignment.Center);
		caption1.Set(buttonSprite1.Position, captionArea, choice1Text);
		caption2 = new R(world, elements.FontMain, (Fixed)1, depth + 2, EHorizontalAlignment.Center);
		caption2.Set(buttonSprite2.Position, captionArea, choice2Text);
		ApplyAlpha((Fixed)0);
	}

	public ZD BtnChoice1
	{
		get { return btnChoice1; }
	}

	public ZD BtnChoice2
	{
		get { return btnChoice2; }
	}

	public bool Visible
	{
		get { return visible; }
		set { visible = value; }
	}

	public Timer FadeTimer
	{
		get { return fadeTimer; }
	}

	public void Update(Fixed deltaTime)
	{
		if (visible)
		{
			fadeTimer.E(deltaTime, Global.Consts.Tutorial.Arrow.FadeInDuration);
		}
		else
		{
			fadeTimer.dam(deltaTime, Global.Consts.Tutorial.Arrow.FadeInDuration);
		}
		ApplyAlpha(fadeTimer.Value);
		btnChoice1.IsActivated = visible;
		btnChoice2.IsActivated = visible;
	}

	private void ApplyAlpha(Fixed alpha)
	{
		background.Alpha = alpha;
		buttonSprite1.Alpha = alpha;
		buttonSprite2.Alpha = alpha;
		title.SetAlpha(alpha);
		message.SetAlpha(alpha);
		caption1.SetAlpha(alpha);
		caption2.SetAlpha(alpha);
	}
}
