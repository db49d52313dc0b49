using UnityEngine;

/// <summary>
/// Text of the end-of-campaign screen that is typed out: Add lays a text out in the given width
/// at the given position, and each Update shows one more character every Delays seconds until the
/// whole text is shown. A copy used as a shadow takes the same Delays so both stay in step.
/// </summary>
public class VScrollingText
{
	private readonly World world;
	private readonly TO font;
	private readonly V2 lineOffset;
	private readonly Color colour;
	private readonly int layer;
	private V2 delays;
	private R text;
	private string fullText = string.Empty;
	private V2 pos;
	private V2 width;
	private FixedVector2 position;
	private int shownCharacters;
	private V2 elapsed;

	/// <summary>
	/// lineDelay is the starting time per character; lineOffset is the distance between lines.
	/// The text is drawn in the stage's world.
	/// </summary>
	public VScrollingText(Stage stage, TO font, V2 lineOffset, Color colour, V2 lineDelay, int layer)
	{
		world = stage.Game.World;
		this.font = font;
		this.lineOffset = lineOffset;
		this.colour = colour;
		this.layer = layer;
		delays = lineDelay;
	}

	public V2 Delays
	{
		get { return delays; }
		set { delays = value; }
	}

	public bool IsTyping()
	{
		return text != null && shownCharacters < fullText.Length;
	}

	public void Add(string contents, FixedVector2 at, V2 textWidth)
	{
		fullText = contents;
		position = at;
		width = textWidth;
		shownCharacters = 0;
		elapsed = (V2)0f;
		text = new R(world, font, (V2)1f, layer, EHorizontalAlignment.Left);
		text.LineGap = lineOffset;
		text.Set(position, new FixedVector2(width, lineOffset), string.Empty);
		text.SetColour(colour);
	}

	public void Update(V2 deltaTime)
	{
		if (!IsTyping())
		{
			return;
		}
		elapsed = elapsed + deltaTime;
		int shown = shownCharacters;
		while (shown < fullText.Length && elapsed >= delays)
		{
			elapsed = elapsed - delays;
			shown += 1;
		}
		if (shown != shownCharacters)
		{
			shownCharacters = shown;
			text.Set(position, new FixedVector2(width, lineOffset), fullText.Substring(0, shownCharacters));
			text.SetColour(colour);
		}
	}
}
