/// <summary>
/// Round touch area of a screen sprite (GameplayGUI's spawn button): a point is inside when it
/// lies within Radius of the centre. GameplayGUI moves the centre with the sprite.
/// </summary>
public sealed class CircleArea : A.BounderModelBased
{
	public CircleArea(A.XP centerX, A.XP centerY, A.XP radius)
	{
		CenterX = centerX;
		CenterY = centerY;
		Radius = radius;
	}

	public A.XP CenterX { get; set; }

	public A.XP CenterY { get; set; }

	public A.XP Radius { get; set; }

	public override bool Contains(int x, int y)
	{
		A.XP dx = (A.XP)x - CenterX;
		A.XP dy = (A.XP)y - CenterY;
		return dx * dx + dy * dy <= Radius * Radius;
	}
}
