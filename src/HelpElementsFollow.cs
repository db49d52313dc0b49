/// <summary>
/// Tutorial help elements: a pointer arrow that fades in while Visible and, while Follow is set,
/// stays over the building the tutorial is pointing at (Battle.SelectingThisBuildingPos, taken
/// to the screen through the world's camera each update).
/// </summary>
public sealed class HelpElementsFollow
{
	private readonly World world;
	private readonly Battle battle;
	private readonly WorldSprite arrow;
	private readonly Timer fadeTimer;
	private bool visible;
	private bool follow;

	public HelpElementsFollow(World world, Battle battle, TutorialElements elements, int depth)
	{
		this.world = world;
		this.battle = battle;
		fadeTimer = new Timer();
		arrow = world.LabelPool.Acquire();
		arrow.Texture = elements.m_texOrderArrow;
		arrow.ResetSizeUniform();
		arrow.Order = depth;
		arrow.Alpha = (Fixed)0f;
	}

	public bool Visible
	{
		get { return visible; }
		set { visible = value; }
	}

	public bool Follow
	{
		get { return follow; }
		set { follow = value; }
	}

	/// <summary>
	/// Setting the alpha puts the fade straight at that value, so the next update goes on from it.
	/// </summary>
	public Fixed Alpha
	{
		get { return arrow.Alpha; }
		set
		{
			fadeTimer.Value = value;
			arrow.Alpha = value;
		}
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
		arrow.Alpha = fadeTimer.Value;
		if (follow && world.Camera != null)
		{
			FixedVector3? screen = world.Camera.WorldToScreen(battle.SelectingThisBuildingPos);
			if (screen.HasValue)
			{
				arrow.Position = new FixedVector2(screen.Value.cmu, screen.Value.cmv);
			}
		}
	}
}
