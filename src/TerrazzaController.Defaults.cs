/*
 * Fills the controller's default configuration fields with newly built object graphs: a color, a
 * pillar set, a product model, four fabric models, an empty roof, LED settings and two UBE
 * layouts. CreateDefaults writes these fields and returns nothing, so other code that reads any of
 * them needs it to have run first. The fabric, LED, roof and pillar objects are not linked to each
 * other. The two UBE layouts share some under-system objects and one WFifty array, so editing
 * those defaults in one layout shows up in the other.
 */
using UnityEngine;
using Newtonsoft.Json;

public partial class TerrazzaController : MonoBehaviour
{
	/// <summary>
	/// Every object here comes from a fresh new expression. Calling this a second time replaces
	/// each field with a new graph, and objects already handed out keep whatever state they had.
	/// The fields are assigned in the order they appear. The only field the method reads back is
	/// singleFrontUBE, which it sets just before it builds doubleFrontUBE.
	/// </summary>
	public void CreateDefaults()
	{
		// The color keeps its name string beside three separate component values (143, 150, 153).
		// Any field of FenveroColor not set here keeps the default for its type.
		defaultColor = new FenveroColor
		{
			name = "RAL 7319",
			r = 143,
			g = 150,
			b = 153
		};

		// count stores the vector (2, 8, -1) under the key "nrOfPillars". useLeftRight sets only
		// available = false, so its selected flag keeps its type default. The eight Pillar entries
		// are written out one by one. Each one therefore owns its own BoolValue and
		// ConditionsVector objects, and toggling a flag on one pillar leaves the other seven
		// unchanged.
		defaultPillarSet = new PillarSet
		{

			count = new ConditionsVector
			{
				key = "nrOfPillars",
				vector = new Vector3Int(2, 8, -1)
			},
			useLeftRight = new BoolValue
			{
				available = false,
			},
			pillars = new Pillar[] {
				new Pillar
				{
					// In every pillar, alignPillar is unavailable and unselected, while useOffset
					// and useDischarge are available but unselected. The entries differ only in
					// sideOffset: the first pillar gets (0, 1000, 0) and the other seven get
					// (-1000, 1000, 0). sideOffset never sets a key, so that field stays at its
					// default in every pillar.
					alignPillar = new BoolValue
					{
						available = false,
						selected = false
					},
					useOffset = new BoolValue
					{
						available = true,
						selected = false
					},
					sideOffset = new ConditionsVector
					{
						vector = new Vector3Int(0, 1000, 0)
					},
					useDischarge = new BoolValue
					{
						available = true,
						selected = false
					}
				},
				new Pillar
				{
					alignPillar = new BoolValue
					{
						available = false,
						selected = false
					},
					useOffset = new BoolValue
					{
						available = true,
						selected = false
					},
					sideOffset = new ConditionsVector
					{
						vector = new Vector3Int(-1000, 1000, 0)
					},
					useDischarge = new BoolValue
					{
						available = true,
						selected = false
					}
				},
				new Pillar
				{
					alignPillar = new BoolValue
					{
						available = false,
						selected = false
					},
					useOffset = new BoolValue
					{
						available = true,
						selected = false
					},
					sideOffset = new ConditionsVector
					{
						vector = new Vector3Int(-1000, 1000, 0)
					},
					useDischarge = new BoolValue
					{
						available = true,
						selected = false
					}
				},
				new Pillar
				{
					alignPillar = new BoolValue
					{
						available = false,
						selected = false
					},
					useOffset = new BoolValue
					{
						available = true,
						selected = false
					},
					sideOffset = new ConditionsVector
					{
						vector = new Vector3Int(-1000, 1000, 0)
					},
					useDischarge = new BoolValue
					{
						available = true,
						selected = false
					}
				},
				new Pillar
				{
					alignPillar = new BoolValue
					{
						available = false,
						selected = false
					},
					useOffset = new BoolValue
					{
						available = true,
						selected = false
					},
					sideOffset = new ConditionsVector
					{
						vector = new Vector3Int(-1000, 1000, 0)
					},
					useDischarge = new BoolValue
					{
						available = true,
						selected = false
					}
				},
				new Pillar
				{
					alignPillar = new BoolValue
					{
						available = false,
						selected = false
					},
					useOffset = new BoolValue
					{
						available = true,
						selected = false
					},
					sideOffset = new ConditionsVector
					{
						vector = new Vector3Int(-1000, 1000, 0)
					},
					useDischarge = new BoolValue
					{
						available = true,
						selected = false
					}
				},
				new Pillar
				{
					alignPillar = new BoolValue
					{
						available = false,
						selected = false
					},
					useOffset = new BoolValue
					{
						available = true,
						selected = false
					},
					sideOffset = new ConditionsVector
					{
						vector = new Vector3Int(-1000, 1000, 0)
					},
					useDischarge = new BoolValue
					{
						available = true,
						selected = false
					}
				},
				new Pillar
				{
					alignPillar = new BoolValue
					{
						available = false,
						selected = false
					},
					useOffset = new BoolValue
					{
						available = true,
						selected = false
					},
					sideOffset = new ConditionsVector
					{
						vector = new Vector3Int(-1000, 1000, 0)
					},
					useDischarge = new BoolValue
					{
						available = true,
						selected = false
					}
				}
			}
		};
		// The model is built with index 0 and a two-entry types array, "Originale" then "Plus".
		// roofOverhangs holds exactly one entry, so code that reads roofOverhangs[0] finds it,
		// while roofOverhangs[1] would be out of range.
		originaleModel = new ProductModel
		{
			index = 0,
			types = new [] { "Originale", "Plus" },
			roofOverhangs = new ConditionsVector[] {
				new ConditionsVector
				{
					// The single overhang entry stores the vector (0, 1000, 500) under the key
					// "roofOverhang".
					key = "roofOverhang",
					vector = new Vector3Int(0, 1000, 500)
				}
			}
		};

		// The default vertical fabric uses one fabric code with six group keys and tiling 4. The
		// group-key array is its own instance, so changing it does not touch the other fabric
		// models.
		defaultVerticalFabric = new FabricModel
		{
			fabric = "86-2044",
			fabricGroupKeys = new [] { "glasfaserscreen", "my_collections_2_mbb", "my_collections_2_hihello", "my_collections_2_evermore", "starscreen", "soltis" },
			tiling = 4,
		};

		// Unlike the default vertical fabric, this one lists a single group key and uses tiling 10
		// instead of 4.
		bladeRoofVerticalFabric = new FabricModel
		{
			fabric = "7-201",
			fabricGroupKeys = new [] { "glasfaserscreen" },
			tiling = 10,
		};

		// The top fabric and the sub fabric below use the same fabric string and the same three
		// group keys. Each gets its own array, and only their tiling differs: 4 here and 24 for
		// the sub fabric.
		defaultTopFabric = new FabricModel
		{
			fabric = "029 A 3-626 limestone",
			fabricGroupKeys = new [] { "my_collections_2_mbb", "my_collections_2_hihello", "my_collections_2_evermore" },
			tiling = 4,
		};

		// The sub fabric matches the top fabric except for tiling 24. Because it is a separate
		// FabricModel, changing its tiling or keys leaves defaultTopFabric as it is.
		defaultSubFabric = new FabricModel
		{
			fabric = "029 A 3-626 limestone",
			fabricGroupKeys = new [] { "my_collections_2_mbb", "my_collections_2_hihello", "my_collections_2_evermore" },
			tiling = 24,
		};

		// Only available = false is set here. Every other TerrazzaRoof field keeps the default for
		// its type, so a reader that looks past the flag finds those defaults and nothing built
		// here.
		noRoof = new TerrazzaRoof
		{
			available = false,
		};

		// The LED default is keyed "useLEDTop". It is available but unselected and off, with
		// distance 500 and offset 0.
		defaultLedDesign = new Led
		{
			key = "useLEDTop",
			available = true,
			selected = false,
			isOn = false,
			distance = 500,
			offset = 0
		};

		// possibleTypes is left null, not set to an empty array. Any code that loops over or
		// indexes it must check for null first, or it throws a NullReferenceException. type holds
		// the integer value of LedStripeVendor.NONE.
		noLedStripe = new LedStripe
		{
			roofAvailable = false,
			type = (int) LedStripeVendor.NONE,
			possibleTypes = null
		};

		// The eight WFifty entries are built in a loop so that each index gets its own instance.
		// The finished array is then handed to both the third single-front under system and the
		// last double-front one, so those two share this one array and every WFifty in it until a
		// chosen product is copied apart.
		WFifty[] fifty = new WFifty[8];
		// The loop runs for i = 0 through 7. new WFifty[8] on its own would leave all eight slots
		// null. Each pass evaluates the initializer again, so every slot receives its own count
		// vector, possibleTypes array and elements array.
		for (int i = 0; i < fifty.Length; ++i)
		{
			// Each WFifty stores count as "w50count" with (2, 4, 3), allows the types 0, 1, 2 and
			// 3, and holds sixteen WFiftyElement objects.
			fifty[i] = new WFifty
			{
				count = new ConditionsVector
				{
					key = "w50count",
					vector = new Vector3Int(2, 4, 3)
				},
				possibleTypes = new [] { 0, 1, 2, 3 },
				elements = new [] {
					new WFiftyElement
					{
						// All sixteen elements start the same: type 1, autoWidth true, and width
						// and height set to the zero vector under the keys "width" and "height".
						// Each element gets its own width and height objects, so writing a size
						// into one element does not change its neighbours.
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					},
					new WFiftyElement
					{
						type = 1,
						autoWidth = true,
						width = new ConditionsVector
						{
							key = "width",
							vector = Vector3Int.zero,
						},
						height = new ConditionsVector
						{
							key = "height",
							vector = Vector3Int.zero,
						}
					}
				}
			};
		}
		
		// The single-front layout has one frontPos entry and three under systems. The first two
		// hold identical values but are separate objects. The third uses a different set of
		// fields: frontTypes, possibleBehinds and possibleBetweens in place of possibleClassics
		// and possibleLowers.
		singleFrontUBE = new UBE
		{
			frontPos = new int[] { 1 },
			
			underSystems = new UnderSystem[] 
			{
				new UnderSystem
				{
					// The first under system starts with classicType 0 and lowerType 0. It allows
					// classics 0 to 3 and lowers 0 to 2, and holds one classic, one sevenTeen and
					// one inline WFifty.
					classicType = 0,
					possibleClassics = new int[] { 0, 1, 2, 3 },
					lowerType = 0,
					possibleLowers = new int[] { 0, 1, 2 },
					classics = new UbeClassic[]
					{
						new UbeClassic 
						{
							// This classic count uses the key "w50count" with (2, 4, 3), the same
							// key and vector as the WFifty count below. The two are still separate
							// ConditionsVector objects, so changing one does not change the other.
							count = new ConditionsVector 
							{
								key = "w50count",
								vector = new Vector3Int(2, 4, 3)
							}
						}
					},
					sevenTeens = new WSevenTeen[] 
					{
						new WSevenTeen 
						{
							// The sevenTeen count uses "w17count" with (2, 4, 3). Its useStulp
							// starts available but unselected.
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 4, 3)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						}
					},
					fiftys = new WFifty[] 
					{
						new WFifty
						{
							// This WFifty has the same values as each one built in the loop, but
							// it is a separate object and is not part of the fifty array. Changes
							// here stay in the first under system.
							count = new ConditionsVector
							{
								key = "w50count",
								vector = new Vector3Int(2, 4, 3)
							},
							possibleTypes = new [] { 0, 1, 2, 3 },
							elements = new [] {
								new WFiftyElement
								{
									// The inline WFifty holds sixteen elements, each with type 1,
									// autoWidth true and zero width and height vectors. This
									// matches the loop-built entries.
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								}
							}
						}
					}
				},
				new UnderSystem
				{
					classicType = 0,
					possibleClassics = new int[] { 0, 1, 2, 3 },
					lowerType = 0,
					possibleLowers = new int[] { 0, 1, 2 },
					classics = new UbeClassic[]
					{
						new UbeClassic 
						{
							// The second under system repeats the first one's values with its own
							// objects, so selecting a classic, lower or stulp in one does not
							// change the other.
							count = new ConditionsVector 
							{
								key = "w50count",
								vector = new Vector3Int(2, 4, 3)
							}
						}
					},
					sevenTeens = new WSevenTeen[] 
					{
						new WSevenTeen 
						{
							// The second under system's sevenTeen mirrors the first's: "w17count"
							// with (2, 4, 3) and an available, unselected stulp.
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 4, 3)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						}
					},
					fiftys = new WFifty[] 
					{
						new WFifty
						{
							// The second under system gets another inline WFifty. It is separate
							// from the first under system's WFifty and from every entry in the
							// fifty array.
							count = new ConditionsVector
							{
								key = "w50count",
								vector = new Vector3Int(2, 4, 3)
							},
							possibleTypes = new [] { 0, 1, 2, 3 },
							elements = new [] {
								new WFiftyElement
								{
									// The sixteen elements again start with type 1, autoWidth true
									// and zero width and height vectors, each in its own object.
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								},
								new WFiftyElement
								{
									type = 1,
									autoWidth = true,
									width = new ConditionsVector
									{
										key = "width",
										vector = Vector3Int.zero,
									},
									height = new ConditionsVector
									{
										key = "height",
										vector = Vector3Int.zero,
									}
								}
							}
						}
					}
				},
				new UnderSystem
				{
					frontTypes = new int[8],
					possibleBehinds = new int[] { 0, 1, 2, 3 },
					possibleBetweens = new int[] { 0, 1, 2 },
					classics = new UbeClassic[] 
					{
						new UbeClassic
						{
							// frontTypes is a new int[8], so all eight entries start at 0 by C#
							// array default. classicType, lowerType, possibleClassics and
							// possibleLowers are not set here and keep their type defaults. The
							// two classics use "w17count" with (2, 7, 4), not the (2, 4, 3) used
							// by the first two under systems.
							count = new ConditionsVector
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							}
						},
						new UbeClassic
						{
							count = new ConditionsVector
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							}
						}
					},
					sevenTeens = new WSevenTeen[] 
					{
						new WSevenTeen 
						{
							// This under system holds eight separate WSevenTeen entries, each with
							// "w17count" (2, 7, 4) and an available, unselected stulp. frontTypes
							// and the fifty array also have eight entries each, so an index from 0
							// to 7 is within range for all three arrays.
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						}
					},
					fiftys = fifty
				}
			}
		};
		// The first three under systems are the same objects as in singleFrontUBE, not copies. A
		// chosen product is copied apart, so a selection never shows up in the other. If singleFrontUBE
		// were still null here, reading its underSystems would throw a NullReferenceException.
		// frontPos has two entries, one per front, against one in the single-front set.
		doubleFrontUBE = new UBE
		{
			frontPos = new int[] { 1, 1 },
			underSystems = new UnderSystem[] 
			{
				singleFrontUBE.underSystems[0],
				singleFrontUBE.underSystems[1],
				singleFrontUBE.underSystems[2],
				new UnderSystem
				{
					classicType = 0,
					possibleClassics = new int[] { 0, 1 },
					classics = new UbeClassic[]
					{
						new UbeClassic 
						{
							// This fourth double-front under system allows only classics 0 and 1.
							// Its one classic is keyed "SuperLite" with the vector (1, 1, 1).
							// sevenTeens and fiftys are explicitly null, so code that walks under
							// systems must check them before indexing. lowerType and
							// possibleLowers keep their defaults.
							count = new ConditionsVector 
							{
								key = "SuperLite",
								vector = new Vector3Int(1, 1, 1)
							}
						}
					},
					sevenTeens = null,
					fiftys = null
				},
				new UnderSystem
				{
					frontTypes = new int[8],
					possibleBehinds = new int[] { 0, 1, 2, 3 },
					possibleBetweens = new int[] { 0, 1, 2 },
					classics = new UbeClassic[] 
					{
						new UbeClassic
						{
							// The last double-front under system has the same values as the third
							// single-front one, but its classics and sevenTeens are new objects,
							// so edits to them stay in this entry. Its two classics use "w17count"
							// with (2, 7, 4).
							count = new ConditionsVector
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							}
						},
						new UbeClassic
						{
							count = new ConditionsVector
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							}
						}
					},
					sevenTeens = new WSevenTeen[] 
					{
						new WSevenTeen 
						{
							// Eight more separate WSevenTeen entries are built here, matching the
							// eight in the single-front third under system by value but not by
							// reference.
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						},
						new WSevenTeen 
						{
							count = new ConditionsVector 
							{
								key = "w17count",
								vector = new Vector3Int(2, 7, 4)
							},
							useStulp = new BoolValue
							{
								available = true,
								selected = false
							}
						}
					},
					fiftys = fifty
				}
			}
		};
	}
}
