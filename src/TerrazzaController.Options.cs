/*
 * Handles option changes for the current terrazza held in
 * ProjectController.Instance.actualProject, and holds the localized option texts that the option
 * indices refer to. Most setters record an undo step, change one field, and end with
 * RefreshTerrazza(true) so the model is rebuilt. Several LED and decor handlers are mutually
 * exclusive, so turning one on clears the other. In the Blade category, LED changes also go
 * through LongsideLED, which adjusts the first depth. RotateInSteps advances the rotation, then
 * recomputes the blocked building side, the pillars and the walls, in that order.
 */
using UnityEngine;
using Newtonsoft.Json;

public partial class TerrazzaController : MonoBehaviour
{
	/// <summary>
	/// Has five entries, so any index used to read it must be 0 to 4.
	/// </summary>
	private readonly int[] maxOverallWidths = new int[] {14000, 7000, 7000, 6000, 14000};
	
	// TEXTS
	public readonly string[] categoryNames = new string[] {"Terrazza Originale","Terrazza Sempra",
														"Terrazza Pure"};
	/// <summary>
	/// Each text table is indexed first by language row (English, German, French, Dutch, in the
	/// same order in every table) and then by the stored option value, so form 0 reads "square" and
	/// form 1 reads "round".
	/// </summary>
	public readonly string[][] postDesignOptions = new string[][] { new string[]{"square","round"},
													new string[]{"eckig","rund"},
													new string[]{"carré","rond"},
													new string[]{"hoekig","rond"}};

	/// <summary>
	/// Column 0 is Zip. VerticalsForm moves verticals off type 0 for any form other than 0, so in
	/// that case they show Rail.
	/// </summary>
	public readonly string[][] vertitexTypeOptions = new string[][] { new string[]{"Zip","Rail","Rope"},
													  new string[]{"Zip","Schiene","Seil"},
													  new string[]{"Zip","Rail","Câble"},
													  new string[]{"Zip","Rail","Kabel"}};

	public readonly string[][] vertitexFormOptions = new string[][] { new string[]{"square","round"},
													  new string[]{"eckig","rund"},
													  new string[]{"carré","rond"},
													  new string[]{"hoekig","rond"}};

	/// <summary>
	/// The column matches ledStripe.type as set by LedStripePillars. Column 0 ("None") is also the
	/// value DecorPillars writes when it clears the pillar LED.
	/// </summary>
	public readonly string[][] pillarLEDOptions = new string[][] { new string[]{"None", "400 mm below", "1,600 mm at top"},
													  new string[]{"Keine", "400 mm unten", "1600 mm oben"},
													  new string[]{"Aucun", "400 mm en bas", "1600 mm en haut"},
													  new string[]{"Geen", "400 mm onder", "1600 mm boven"}};

	public readonly string[][] tempuraTypes = new string[][]{new string[]{"None", "Tempura", "Tempura Quadra"},
													  new string[]{"Keine", "Tempura", "Tempura Quadra"},
													  new string[]{"Aucun", "Tempura", "Tempura Quadra"},
													  new string[]{"Geen", "Tempura", "Tempura Quadra"}};

	/// <summary>
	/// Holds six entries, one per index that callers look up.
	/// </summary>
	public readonly int[] frontGutterOffsets = {175, 232, 0, 0, 190, 0}; 

	/// <summary>
	/// Only the PV combination's form changes here. ResetVerticals runs before the refresh so the
	/// verticals are rebuilt with the new form.
	/// </summary>
	public void VerticalsFormPV(int form)
	{
		ProjectController.Instance.AddUndo();
		ProjectController.Instance.actualProject.terrazza.shadowing.pvCombi.form = form;
		ShadowingController.Instance.ResetVerticals();
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void VerticalsForm(int form)
	{
		ProjectController.Instance.AddUndo();
		for(int v = 0; v < ProjectController.Instance.actualProject.terrazza.shadowing.verticals.Length; v++)
		{
			ProjectController.Instance.actualProject.terrazza.shadowing.verticals[v].form = form;
			
			// other forms: unset "plus" and no zip
			if(form != 0)
			{
				ProjectController.Instance.actualProject.terrazza.shadowing.verticals[v].plus.selected = false;
				// Example: form 1 on a vertical with type 0 (Zip) leaves it with type 1 (Rail),
				// and its plus option is cleared.
				if(ProjectController.Instance.actualProject.terrazza.shadowing.verticals[v].type == 0)
				{
					ProjectController.Instance.actualProject.terrazza.shadowing.verticals[v].type = 1;
				}
			}
		}
		ShadowingController.Instance.ResetVerticals();
		ProjectController.Instance.RefreshTerrazza(true);
	}

	/// <summary>
	/// Every vertical is forced back to type 0 and form 0 whether plus is turned on or off. Unlike
	/// the form handlers, ResetVerticals is not called.
	/// </summary>
	public void VertiPlus(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		for(int v = 0; v < ProjectController.Instance.actualProject.terrazza.shadowing.verticals.Length; v++)
		{
			ProjectController.Instance.actualProject.terrazza.shadowing.verticals[v].plus.selected = isOn;
			ProjectController.Instance.actualProject.terrazza.shadowing.verticals[v].type = 0;
			ProjectController.Instance.actualProject.terrazza.shadowing.verticals[v].form = 0;
		}
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void LedStripeRoof(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		// Roof LED and decor roof exclude each other. DecorRoof does the mirror step.
		if(isOn && ProjectController.Instance.actualProject.terrazza.addOns.decor != null && 
		ProjectController.Instance.actualProject.terrazza.addOns.decor.decorRoof.available)
		{
			ProjectController.Instance.actualProject.terrazza.addOns.decor.decorRoof.selected = false;
		}
		// Called for every value, on or off, so turning the LED off also resets the category 5
		// depth minimum to 2000.
		LongsideLED(isOn);
		ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.roofSelected = isOn;
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void LedStripeLongSide(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.longSide.selected = isOn;
		LongsideLED(isOn);
		ProjectController.Instance.RefreshTerrazza(true);
	}

	/// <summary>
	/// Long side, short side, roof and pillar LED handlers all pass their new state to LongsideLED,
	/// so any one of them changes the Blade depths.
	/// </summary>
	public void LedStripeShortSide(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.shortSide.selected = isOn;
		LongsideLED(isOn);
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void LedStripePillars(int index)
	{
		ProjectController.Instance.AddUndo();
		// Any index above 0 means a pillar LED is chosen. This clears an available decor pillar
		// and, for Blade, resets the decor material to 0.
		if(index > 0 && ProjectController.Instance.actualProject.terrazza.addOns.decor != null && 
		ProjectController.Instance.actualProject.terrazza.addOns.decor.decorPillar.available)
		{
			ProjectController.Instance.actualProject.terrazza.addOns.decor.decorPillar.selected = false;
			if(ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade)
			{
				ProjectController.Instance.actualProject.terrazza.addOns.decor.mat = 0;
			}
		}
		LongsideLED(index > 0);
		ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.type = index;
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void LedColor(float value)
	{
		ProjectController.Instance.AddUndo();
		ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.colorValue = value;
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void DecorPillars(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		// Clears the pillar LED when decor pillars are turned on. LongsideLED is not called here,
		// so the Blade depths keep their values.
		if(isOn && ProjectController.Instance.actualProject.terrazza.addOns.ledStripe != null)
		{
			ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.type = 0; //None
		}
		ProjectController.Instance.actualProject.terrazza.addOns.decor.decorPillar.selected = isOn;
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void DecorRoof(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		if(isOn && ProjectController.Instance.actualProject.terrazza.addOns.ledStripe != null &&
			ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.roofAvailable)
		{
			ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.roofSelected = false;
		}
		ProjectController.Instance.actualProject.terrazza.addOns.decor.decorRoof.selected = isOn;
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void DecorSides(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		ProjectController.Instance.actualProject.terrazza.addOns.decor.decorSide.selected = isOn;
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void SelectSpecial(object[] message)
	{
		// The message carries a boxed int id at position 0 and a boxed bool at position 1.
		// Unboxing any other type throws before the undo is recorded.
		int id = (int) message[0];
		bool selected = (bool) message[1];
		ProjectController.Instance.AddUndo();
		ProjectController.Instance.actualProject.terrazza.specials[id].selected = selected;
		ProjectController.Instance.RefreshTerrazza(true);
	}
	
	public void RoofExtend(string value)
	{
		// Null or empty input changes nothing and records no undo. The clamp helper gets the
		// current vector, the text, index 0 and the project's clamp settings, and its result
		// becomes the new z.
		if(!string.IsNullOrEmpty(value))
		{
			ProjectController.Instance.AddUndo();
			Terrazza terrazza = ProjectController.Instance.actualProject.terrazza;
			terrazza.shadowing.roof.extend.vector.z = ProcessAndClampStringValue(terrazza.shadowing.roof.extend.vector,
				value, 0, ProjectController.Instance.roofExtendClamped);
			ProjectController.Instance.RefreshTerrazza(true);
		}
	}

	public void ShowHousing(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		ProjectController.Instance.actualProject.terrazza.addOns.housing.selected = isOn;
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void ExtraColor(bool isOn)
	{
		ProjectController.Instance.AddUndo();
		ProjectController.Instance.actualProject.terrazza.shadowing.roof.extraColor.selected = isOn;
		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void TransportProfileCount(object[] message)
	{
		// The same index selects both the transport profile and its entry in the clamp settings.
		int index = (int) message[0];
		string value = (string) message[1];
		if(!string.IsNullOrEmpty(value))
		{
			ProjectController.Instance.AddUndo();
			ProjectController.Instance.actualProject.terrazza.shadowing.roof.transportProfiles[index].vector.z = 
				ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.shadowing.roof.transportProfiles[index].vector,
					value, index, ProjectController.Instance.transportProfilesClamped);
			ProjectController.Instance.RefreshTerrazza(true);
		}
	}

	public void RotateInSteps()
	{
		Terrazza terrazza = ProjectController.Instance.actualProject.terrazza;
		// Rotation cycles 0, 90, 180, 270 and then back to 0. For example, 270 + 90 = 360 is above
		// 270, so it wraps to 0. This handler records no undo.
		int rotation = terrazza.rotation;
		rotation+=90;
		if(rotation > 270)
		{
			rotation = 0;
		}
		terrazza.rotation = rotation;

		// These steps read the new rotation, so it must be stored first.
		DisableAtBuilding(true);
		this.ResetPillars(true);
		CheckWallsAtWall(terrazza);

		ProjectController.Instance.RefreshTerrazza(true);
	}

	public void DisableAtBuilding(bool disable)
	{
		Terrazza terrazza = ProjectController.Instance.actualProject.terrazza;
		for(int i = 0; i < terrazza.shadowing.verticals.Length; i++)
		{
			// Every side is reopened before one side is blocked. This way, the side that was
			// blocked before a rotation becomes usable again. Both loops use the verticals'
			// length, so underSystems needs at least that many entries.
			terrazza.ube.underSystems[i].possibleBetweens = new int[] {0,1};
		}
		for(int i = 0; i < terrazza.shadowing.verticals.Length; i++)
		{
			terrazza.shadowing.verticals[i].available = true;
		}
		
		if(disable)
		{
			// Maps rotation to the building side: 0 to 3, 90 to 2, 180 to 1, 270 to 0. A rotation
			// that is not one of these four values gives an index outside 0 to 3.
			int sideIndex = 3-(terrazza.rotation/90);
			terrazza.ube.underSystems[sideIndex].frontTypes = new int[] {0,0,0};
			terrazza.ube.underSystems[sideIndex].possibleBetweens = new int[] {0};
			terrazza.shadowing.verticals[sideIndex].available = false;
			terrazza.shadowing.verticals[sideIndex].selected = false;
		}
	}

	public void CheckWallsAtWall(Terrazza terrazza)
	{
		// The walls are rebuilt on every call. Only side2 uses the front height; the other three
		// use the side height.
		terrazza.walls = new ConditionsVector[]
        {
            new ConditionsVector{key="side1", vector = new Vector3Int(0,wallMaxHeightSide,0)},
            new ConditionsVector{key="side2", vector = new Vector3Int(0,wallMaxHeightFront,0)},
            new ConditionsVector{key="side3", vector = new Vector3Int(0,wallMaxHeightSide,0)},
            new ConditionsVector{key="side4", vector = new Vector3Int(0,wallMaxHeightSide,0)}
        };
        // disable walls for walls on site
        if(!ProjectController.Instance.actualProject.myHome.hide.selected)
        {
            // When the home is shown, the wall on the building side gets height 0, using the same
            // side mapping as DisableAtBuilding (for example, rotation 0 clears walls[3]). Any
            // other rotation value leaves all four walls at full height.
            switch(terrazza.rotation)
            {
                case 0:
                    terrazza.walls[3].vector.y = 0;
                    break;
                case 90:
                    terrazza.walls[2].vector.y = 0;
                    break;
                case 180:
                    terrazza.walls[1].vector.y = 0;
                    break;
                case 270:
                    terrazza.walls[0].vector.y = 0;
                    break;
            }
        }
	}

	private void LongsideLED(bool isOn)
	{
		// Only the Blade category is affected. LED on sets the first depth's x to 2600, and LED
		// off sets it to 2000.
		if(ProjectController.Instance.actualProject.terrazza.cat != (int)Category.Blade)
		{
			return;
		}
		int length = 0;
		if(isOn)
		{
			length = 2600;
		}
		else
		{
			length = 2000;
		}
		ProjectController.Instance.actualProject.terrazza.depths[0].vector.x = length;
		// z is raised to at least the new x but never lowered. With LED on and z = 2000, z becomes
		// 2600. With LED off, z keeps its value even when it is above 2000.
		ProjectController.Instance.actualProject.terrazza.depths[0].vector.z = 
			Mathf.Max(length, ProjectController.Instance.actualProject.terrazza.depths[0].vector.z);
	}

	// Discharge is always paired
	private void SyncDischarge(int set, int pillar, bool isOn)
	{
		// Pillar sets form a ring. The first pillar of a set pairs with the last pillar of the
		// next set, and the last pillar pairs with the first pillar of the previous set, wrapping
		// at both ends. Example with 4 sets: set 3 pillar 0 pairs with set 0's last pillar, and
		// set 0's last pillar pairs with set 3 pillar 0. Middle pillars leave both indices at -1,
		// so nothing changes. A set with one pillar matches only the first branch.
		PillarSet[] sets = ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets;
		int syncSet = -1;
		int syncPillar = -1;
		if(pillar == 0) // first
		{
			if(set == (sets.Length - 1)) // last
			{
				syncSet = 0; // first
			}
			else
			syncSet = (set + 1);
			syncPillar = (sets[syncSet].count.vector.z - 1); // last
		}
		else if(pillar == (sets[set].count.vector.z - 1)) // last
		{
			if(set == 0) // first
			{
				syncSet = (sets.Length - 1); // last
			}
			else
			syncSet = (set - 1);
			syncPillar = 0; // first
		}
		if(syncSet >= 0 && syncPillar >= 0)
		sets[syncSet].pillars[syncPillar].useDischarge.selected = isOn;
	}

	public int VisiblePillars(int side)
	{
		int count = 0;
		// Counts the entries of hiddenPillars[side] that are false.
		for(int p = 0; p < actualTerrazzas.hiddenPillars[side].Length; p++)
		{
			if(!actualTerrazzas.hiddenPillars[side][p])
			{
				count++;
			}
		}
		return count;
	}

	public int FirstVisiblePillar(int side)
	{
		// Returns 0 when every pillar on the side is hidden or the side has none, which is the
		// same result as when pillar 0 is visible. Use VisiblePillars to tell these cases apart.
		int first = 0;
		for(int p = 0; p < actualTerrazzas.hiddenPillars[side].Length; p++)
		{
			if(!actualTerrazzas.hiddenPillars[side][p])
			{
				return p;
			}
		}
		return first;
	}
}
