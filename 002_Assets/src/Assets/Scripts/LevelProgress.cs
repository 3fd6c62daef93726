/*
 * Shows a four-stage progress bar from the static Counter.level and Counter.roundCounter. The
 * level decides how many stage markers are visible: below 3 shows one, 3 to 5 shows two, 6 to 12
 * shows three, and 13 or more shows four. Each stage covers two rounds, showing halfDone after its
 * first round and done after its second. UpdateStages runs once from Start and is public, so it
 * can be called again to redraw.
 */
using UnityEngine;

public class LevelProgress : MonoBehaviour
{
	public SpriteRenderer stage1;
	public SpriteRenderer stage2;
	public SpriteRenderer stage3;
	public SpriteRenderer stage4;
	public Sprite halfDone;
	public Sprite done;
	
	// Use this for initialization
	void Start () {
    
	UpdateStages();
	
		
	}
	
	public void UpdateStages()
	{
	
	
	
	
	// Stages 2 to 4 start every call at half alpha. Each level branch below then only hides the
	// stages its tier lacks, or raises them to full alpha. Stage1's alpha is never set here.
	stage2.color = new Color(stage2.color.r, stage2.color.g, stage2.color.b, 0.5f);
	stage3.color = new Color(stage3.color.r, stage3.color.g, stage3.color.b, 0.5f);
	stage4.color = new Color(stage4.color.r, stage4.color.g, stage4.color.b, 0.5f);
	
	
	if (Counter.level < 3)
	{	
	stage2.color = new Color(stage2.color.r, stage2.color.g, stage2.color.b, 0.0f);	
	stage3.color = new Color(stage3.color.r, stage3.color.g, stage3.color.b, 0.0f);	
	stage4.color = new Color(stage4.color.r, stage4.color.g, stage4.color.b, 0.0f);	
	// Round 1 marks stage1 half done and round 2 marks it done. Sprites not assigned keep whatever
	// they already show.
	if (Counter.roundCounter == 1)
	{	stage1.sprite = halfDone;}
	
	if (Counter.roundCounter == 2)
	{stage1.sprite = done;}
	
	
	}
	
	
	
	if (Counter.level >= 3 && Counter.level < 6)
	{
	stage3.color = new Color(stage3.color.r, stage3.color.g, stage3.color.b, 0.0f);	
	
	stage4.color = new Color(stage4.color.r, stage4.color.g, stage4.color.b, 0.0f);	
	// Rounds above 1 mean stage1 is finished, so stage2 becomes fully opaque and carries the
	// progress for rounds 3 and 4.
	if (Counter.roundCounter > 1)
	{
	stage1.sprite = done;
	
	
	stage2.color = new Color(stage2.color.r, stage2.color.g, stage2.color.b, 1);	
	
	if (Counter.roundCounter == 3)
	{stage2.sprite = halfDone;}
	
	if (Counter.roundCounter == 4)
	{stage2.sprite = done;}
	}
	else
	{
	if (Counter.roundCounter == 1)
	{	stage1.sprite = halfDone;}
	
	if (Counter.roundCounter == 2)
	{stage1.sprite = done;}
	}
	
	}
	
	
	if (Counter.level >= 6 && Counter.level < 13)
	{
	stage4.color = new Color(stage4.color.r, stage4.color.g, stage4.color.b, 0.0f);
	
	// The branches are checked from the highest round threshold down. For example, level 7 at
	// round 5 sets stages 1 and 2 to done, makes stages 2 and 3 opaque, sets stage3 to halfDone,
	// and keeps stage4 hidden.
	if (Counter.roundCounter > 3)
	{
	stage1.sprite = done;
	
	stage2.sprite = done;
	stage3.color = new Color(stage3.color.r, stage3.color.g, stage3.color.b, 1);
	stage2.color = new Color(stage2.color.r, stage2.color.g, stage2.color.b, 1);	
	
	if (Counter.roundCounter == 5)
	{stage3.sprite = halfDone;}
	
	if (Counter.roundCounter == 6)
	{stage3.sprite = done;}
	}
	
	
	else if (Counter.roundCounter > 1)
	{
	stage1.sprite = done;
	
	
	
	stage2.color = new Color(stage2.color.r, stage2.color.g, stage2.color.b, 1);	
	
	if (Counter.roundCounter == 3)
	{stage2.sprite = halfDone;}
	
	if (Counter.roundCounter == 4)
	{stage2.sprite = done;}
	}
	
	
	else
	{
	if (Counter.roundCounter == 1)
	{	stage1.sprite = halfDone;}
	
	if (Counter.roundCounter == 2)
	{stage1.sprite = done;}
	}
	
	}

	
	if (Counter.level >= 13)
	{
	
	
	
	
	// Only the 13+ tier reaches rounds 7 and 8, which fill stage4. Every earlier stage is forced
	// to done and fully opaque.
	if (Counter.roundCounter > 5)
	{
	stage1.sprite = done;
	
	stage2.sprite = done;
	stage3.sprite = done;
	stage4.color = new Color(stage4.color.r, stage4.color.g, stage4.color.b, 1);
	stage3.color = new Color(stage3.color.r, stage3.color.g, stage3.color.b, 1);
	stage2.color = new Color(stage2.color.r, stage2.color.g, stage2.color.b, 1);	
	
	if (Counter.roundCounter == 7)
	{stage4.sprite = halfDone;}
	
	if (Counter.roundCounter == 8)
	{stage4.sprite = done;}
	}
	
	
	else if (Counter.roundCounter > 3)
	{
	stage1.sprite = done;
	
	stage2.sprite = done;
	stage3.color = new Color(stage3.color.r, stage3.color.g, stage3.color.b, 1);
	
	stage2.color = new Color(stage2.color.r, stage2.color.g, stage2.color.b, 1);	
	
	if (Counter.roundCounter == 5)
	{stage3.sprite = halfDone;}
	
	if (Counter.roundCounter == 6)
	{stage3.sprite = done;}
	}
	
	
	else if (Counter.roundCounter > 1)
	{
	stage1.sprite = done;
	
	
	
	stage2.color = new Color(stage2.color.r, stage2.color.g, stage2.color.b, 1);	
	
	if (Counter.roundCounter == 3)
	{stage2.sprite = halfDone;}
	
	if (Counter.roundCounter == 4)
	{stage2.sprite = done;}
	}
	
	
	else
	{
	if (Counter.roundCounter == 1)
	{	stage1.sprite = halfDone;}
	
	if (Counter.roundCounter == 2)
	{stage1.sprite = done;}
	}
	
	}
	
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
