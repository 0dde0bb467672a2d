/*
 * Subclasses steer the brush by overriding its hooks: Check_bool gates each frame, Before_Drawn
 * runs once at the first stroke on the sprite, and Finish_Clear or Finish_Fill fires once when the
 * goal is met.
 */
using UnityEngine;

// The rub-to-clean mechanic. While the pointer is held over the sprite and Check_bool() allows it, a round brush
// erases (canClear) or paints in (canFill) a coverage grid over the sprite's area; the sprite's alpha follows the cover.
public abstract class CanEraseable : MonoBehaviour
{
	public bool canClear;
	public bool canFill;
	const int gridSize = 16;
	const float brushRadius = 0.4f;
	const float doneRate = 0.95f;
	/// <summary>
	/// Index i * 16 + j, with i across x and j up y; true means the cell is covered.
	/// </summary>
	bool[] covered;
	bool drawn;
	bool finished;

	public virtual bool Check_bool()
	{
		return true;
	}
	public virtual void Before_Drawn()
	{
	}
	public virtual void Finish_Fill()
	{
	}
	public virtual void Finish_Clear()
	{
	}
	public void setCanClear(bool value)
	{
		canClear = value;
		if (value) {
			covered = newGrid(true);
		}
	}
	public void setCanFill(bool value)
	{
		canFill = value;
		if (value) {
			covered = newGrid(false);
		}
	}
	bool[] newGrid(bool value)
	{
		bool[] grid = new bool[gridSize * gridSize];
		for (int i = 0; i < grid.Length; i++) {
			grid[i] = value;
		}
		return grid;
	}
	void Update()
	{
		if (!Input.GetMouseButton(0) || !Check_bool()) {
			return;
		}
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		Bounds area = sr.bounds;
		Vector3 touch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		touch.z = area.center.z;
		if (!area.Contains(touch)) {
			return;
		}
		// The first stroke on the sprite rebuilds the grid from canClear, replacing any grid that
		// setCanClear or setCanFill built.
		if (!drawn) {
			drawn = true;
			covered = newGrid(canClear);
			Before_Drawn();
		}
		int count = 0;
		for (int i = 0; i < gridSize; i++) {
			for (int j = 0; j < gridSize; j++) {
				float x = area.min.x + (i + 0.5f) * area.size.x / gridSize - touch.x;
				float y = area.min.y + (j + 0.5f) * area.size.y / gridSize - touch.y;
				if (Mathf.Sqrt(x * x + y * y) <= brushRadius) {
					// If both flags are set, canClear wins here and below: the brush uncovers
					// cells, and only the clear goal is checked.
					covered[i * gridSize + j] = !canClear;
				}
				if (covered[i * gridSize + j]) {
					count++;
				}
			}
		}
		float rate = (float)count / covered.Length;
		Color color = sr.color;
		color.a = rate;
		sr.color = color;
		if (finished) {
			return;
		}
		// Clearing ends at 12 covered cells or fewer (12 / 256 ≈ 0.047). Filling ends at 244 or
		// more, since 243 / 256 ≈ 0.949 falls short.
		if (canClear && rate <= 1 - doneRate) {
			finished = true;
			Finish_Clear();
		}
		else if (canFill && rate >= doneRate) {
			finished = true;
			Finish_Fill();
		}
	}
}
