/*
 * Builds 16 sets of AI behaviour lists, one per index 0 to 15, from fixed probability tables and
 * stores them in two static arrays. initAIIntelligentProperty goes through the indices and, for
 * each one, asks the near, far and between-near-and-far helpers for lists. Each helper pairs its
 * own name array with one row of a table through EquipAIBehaviour. That method builds one
 * AIBehaviour per name and then turns the row's chances into running totals whose last value is
 * exactly 1. Both arrays hold null entries until initAIIntelligentProperty has run.
 */
using System.Collections.Generic;

public class AIProperty {
	public AIProperty () {
	}


	/// <summary>
	/// The build loop reads this many rows from every table. It also uses this count to index
	/// robotIntelligentProperty, so RobotIntelligentPropertyLength must not be smaller.
	/// </summary>
	private const int IntelligentPropertyLength = 16;   
	private const int RobotIntelligentPropertyLength = 16;   

	/// <summary>
	/// Each entry is filled by initAIIntelligentProperty.
	/// </summary>
	private static AIIntelligentProperty[] intelligentProperty = new AIIntelligentProperty[IntelligentPropertyLength];
	private static RobotIntelligentProperty[] robotIntelligentProperty = new RobotIntelligentProperty[RobotIntelligentPropertyLength];

	/// <summary>
	/// Each row holds 15 chances, one per entry of betweenNearAndFarBehaviourNames in the same
	/// order, and the chances in a row add up to 1. For example, row 0 repeats 0.01, 0.01, 0.18
	/// five times, and 0.2 × 5 = 1. Rows 8 to 15 repeat rows 0 to 7.
	/// </summary>
	private static float[,] leftOrRightBehaviourData = new float[,]{
		{0.01f, 0.01f, 0.18f, 0.01f, 0.01f, 0.18f, 0.01f, 0.01f, 0.18f, 0.01f, 0.01f, 0.18f, 0.01f, 0.01f, 0.18f},        
		{0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.1f},            
		{0.12f, 0.04f, 0.04f, 0.12f, 0.04f, 0.04f, 0.12f, 0.04f, 0.04f, 0.1f, 0.06f, 0.04f, 0.1f, 0.06f, 0.04f},        
		{0.12f, 0.05f, 0.03f, 0.12f, 0.05f, 0.03f, 0.12f, 0.05f, 0.03f, 0.08f, 0.07f, 0.05f, 0.08f, 0.07f, 0.05f},      
		{0.11f, 0.06f, 0.03f, 0.11f, 0.06f, 0.03f, 0.11f, 0.06f, 0.03f, 0.07f, 0.08f, 0.05f, 0.07f, 0.08f, 0.05f},      
		{0.11f, 0.07f, 0.02f, 0.11f, 0.07f, 0.02f, 0.11f, 0.07f, 0.02f, 0.07f, 0.09f, 0.04f, 0.07f, 0.09f, 0.04f},      
		{0.05f, 0.04f, 0.01f,  0.15f, 0.12f, 0.03f, 0.15f, 0.12f, 0.03f,  0.0525f, 0.07f, 0.0225f,  0.0525f, 0.07f, 0.0225f},          
		{0.05f, 0.045f, 0.005f, 0.15f, 0.135f, 0.015f , 0.15f, 0.135f, 0.015f , 0.0525f, 0.07f, 0.0225f , 0.0525f, 0.07f, 0.0225f },
        {0.01f, 0.01f, 0.18f, 0.01f, 0.01f, 0.18f, 0.01f, 0.01f, 0.18f, 0.01f, 0.01f, 0.18f, 0.01f, 0.01f, 0.18f},        
        {0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.1f},            
        {0.12f, 0.04f, 0.04f, 0.12f, 0.04f, 0.04f, 0.12f, 0.04f, 0.04f, 0.1f, 0.06f, 0.04f, 0.1f, 0.06f, 0.04f},        
		{0.12f, 0.05f, 0.03f, 0.12f, 0.05f, 0.03f, 0.12f, 0.05f, 0.03f, 0.08f, 0.07f, 0.05f, 0.08f, 0.07f, 0.05f},      
		{0.11f, 0.06f, 0.03f, 0.11f, 0.06f, 0.03f, 0.11f, 0.06f, 0.03f, 0.07f, 0.08f, 0.05f, 0.07f, 0.08f, 0.05f},      
		{0.11f, 0.07f, 0.02f, 0.11f, 0.07f, 0.02f, 0.11f, 0.07f, 0.02f, 0.07f, 0.09f, 0.04f, 0.07f, 0.09f, 0.04f},      
		{0.05f, 0.04f, 0.01f,  0.15f, 0.12f, 0.03f, 0.15f, 0.12f, 0.03f,  0.0525f, 0.07f, 0.0225f,  0.0525f, 0.07f, 0.0225f},          
		{0.05f, 0.045f, 0.005f, 0.15f, 0.135f, 0.015f , 0.15f, 0.135f, 0.015f , 0.0525f, 0.07f, 0.0225f , 0.0525f, 0.07f, 0.0225f }
		

	};

	private static float[,] leftOrRightAwayBehaviourData= new float[,]{

		{0f,0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f},
		{0.16f,0.02f,0.02f,0.04f,0.005f,0.005f,0.04f,0.005f,0.005f,0.28f,0.035f,0.035f,0.28f,0.035f,0.035f},
		{0.07f,0.015f,0.015f,0.07f,0.015f,0.015f,0.07f,0.015f,0.015f,0.245f,0.0525f,0.0525f,0.245f,0.0525f,0.0525f},
		{0.07f,0.015f,0.015f,0.07f,0.015f,0.015f,0.07f,0.015f,0.015f,0.245f,0.0525f,0.0525f,0.245f,0.0525f,0.0525f},
		{0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f,0f},
		{0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f,0f},
		{0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f,0f},
		{0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f,0f},
		{0f,0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f},
		{0.16f,0.02f,0.02f,0.04f,0.005f,0.005f,0.04f,0.005f,0.005f,0.28f,0.035f,0.035f,0.28f,0.035f,0.035f},
		{0.07f,0.015f,0.015f,0.07f,0.015f,0.015f,0.07f,0.015f,0.015f,0.245f,0.0525f,0.0525f,0.245f,0.0525f,0.0525f},
		{0.07f,0.015f,0.015f,0.07f,0.015f,0.015f,0.07f,0.015f,0.015f,0.245f,0.0525f,0.0525f,0.245f,0.0525f,0.0525f},
		{0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f,0f},
		{0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f,0f},
		{0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f,0f},
		{0f,0.2f,0f,0f,0.05f,0f,0f,0.05f,0f,0f,0.35f,0f,0f,0.35f,0f},
	};

	/// <summary>
	/// The 10 columns follow farBehaviourNames. For example, row 7 gives 0.40 each to leftHorizonIn
	/// and rightHorizonIn, 0.05 each to leftDownHorizon, rightDownHorizon, left and right, and 0 to
	/// the rest, for a total of 1.
	/// </summary>
	private static float[,] farBehaviourData = new float[,]{                              
		{0.1f, 0.05f, 0.05f, 0.1f, 0.05f, 0.05f, 0.05f, 0.25f, 0.05f, 0.25f},      
		{0.10f, 0.05f, 0.05f, 0.10f, 0.05f, 0.05f, 0.05f, 0.25f, 0.05f, 0.25f},    
		{0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.30f, 0.05f, 0.30f},    
		{0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.30f, 0.05f, 0.30f},    
		{0.00f, 0.05f, 0.05f, 0.00f, 0.05f, 0.05f, 0.05f, 0.35f, 0.05f, 0.35f},    
		{0.00f, 0.05f, 0.05f, 0.00f, 0.05f, 0.05f, 0.05f, 0.35f, 0.05f, 0.35f},    
		{0.00f, 0.00f, 0.00f, 0.00f, 0.10f, 0.10f, 0.05f, 0.35f, 0.05f, 0.35f},    
		{0.00f, 0.00f, 0.00f, 0.00f, 0.05f, 0.05f, 0.05f, 0.40f, 0.05f, 0.40f},    
		{0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.05f, 0.30f, 0.30f},    
		{0.00f, 0.05f, 0.05f, 0.00f, 0.05f, 0.05f, 0.05f, 0.05f, 0.35f, 0.35f},    
		{0.00f, 0.00f, 0.05f, 0.00f, 0.00f, 0.05f, 0.05f, 0.05f, 0.40f, 0.40f},    
		{0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.05f, 0.05f, 0.45f, 0.45f},    
		{0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.50f, 0.50f},    
		{0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.50f, 0.50f},    
		{0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.50f, 0.50f},    
		{0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.00f, 0.50f, 0.50f},    
		{0.10f, 0.05f, 0.05f, 0.10f, 0.05f, 0.05f, 0.05f, 0.25f, 0.05f, 0.25f},
		
	};


	/// <summary>
	/// The 6 columns follow nearBehaviourNames. Rows 0 and 8 to 15 give leftCircle and rightCircle
	/// a chance of 0, so their running totals stay at 0.
	/// </summary>
	private static float[,] nearBehaviourData = new float[,]{                    
		{0f, 0f, 0.45f, 0.45f, 0.05f, 0.05f},     
		{0.30f, 0.30f, 0.10f, 0.10f, 0.10f, 0.10f},
		{0.30f, 0.30f, 0.10f, 0.10f, 0.10f, 0.10f},
		{0.30f, 0.30f, 0.10f, 0.10f, 0.10f, 0.10f},
		{0.30f, 0.30f, 0.10f, 0.10f, 0.10f, 0.10f},
		{0.30f, 0.30f, 0.10f, 0.10f, 0.10f, 0.10f},
		{0.30f, 0.30f, 0.10f, 0.10f, 0.10f, 0.10f},
		{0.30f, 0.30f, 0.10f, 0.10f, 0.10f, 0.10f},
		{0.00f, 0.00f, 0.50f, 0.50f, 0.00f, 0.00f},
		{0.00f, 0.00f, 0.50f, 0.50f, 0.00f, 0.00f},
		{0.00f, 0.00f, 0.50f, 0.50f, 0.00f, 0.00f},
		{0.00f, 0.00f, 0.50f, 0.50f, 0.00f, 0.00f},
		{0.00f, 0.00f, 0.50f, 0.50f, 0.00f, 0.00f},
		{0.00f, 0.00f, 0.50f, 0.50f, 0.00f, 0.00f},
		{0.00f, 0.00f, 0.50f, 0.50f, 0.00f, 0.00f},
		{0.00f, 0.00f, 0.50f, 0.50f, 0.00f, 0.00f}

	};
	/// <summary>
	/// The name at position k takes column k of the chosen nearBehaviourData row, so the order here
	/// must match the table's columns.
	/// </summary>
	static AIBehaviourType[] nearBehaviourNames = new AIBehaviourType[]{
		AIBehaviourType.leftCircle,
		AIBehaviourType.rightCircle,
		AIBehaviourType.leftHorizonOut,
		AIBehaviourType.leftHorizonIn,
		AIBehaviourType.rightHorizonOut,
		AIBehaviourType.rightHorizonIn
	};
	/// <summary>
	/// Column order for farBehaviourData.
	/// </summary>
	static AIBehaviourType[] farBehaviourNames = new AIBehaviourType[]{
		AIBehaviourType.top,
		AIBehaviourType.leftUpHorizon,
		AIBehaviourType.rightUpHorizon,
		AIBehaviourType.down,
		AIBehaviourType.leftDownHorizon,
		AIBehaviourType.rightDownHorizon,
		AIBehaviourType.left,
		AIBehaviourType.leftHorizonIn,
		AIBehaviourType.right,
		AIBehaviourType.rightHorizonIn

	};
	/// <summary>
	/// Column order for leftOrRightBehaviourData, which is used for the left, right and both beDfm
	/// lists.
	/// </summary>
	static AIBehaviourType[] betweenNearAndFarBehaviourNames = new AIBehaviourType[]{

		AIBehaviourType.rightHorizon,
		AIBehaviourType.rightHorizonIn,
		AIBehaviourType.rightHorizonOut,
		AIBehaviourType.rightUpHorizon,
		AIBehaviourType.rightUpHorizonIn,
		AIBehaviourType.rightUpHorizonOut,
		AIBehaviourType.rightDownHorizon,
		AIBehaviourType.rightDownHorizonIn,
		AIBehaviourType.rightDownHorizonOut,
		AIBehaviourType.top,
		AIBehaviourType.topIn,
		AIBehaviourType.topOut,
		AIBehaviourType.down,
		AIBehaviourType.downIn,
		AIBehaviourType.downOut
	};


	/// <summary>
	/// Each call replaces every entry with new objects and new lists, so results from any earlier
	/// call are no longer held by the arrays.
	/// </summary>
	public static void initAIIntelligentProperty()
	{
		for (int i = 0; i < IntelligentPropertyLength; i++) {
			intelligentProperty[i] = new AIIntelligentProperty ();
			robotIntelligentProperty[i] = new RobotIntelligentProperty ();

			// The left and right lists come from the same table and row, so their values match,
			// but each call builds a separate list with its own AIBehaviour objects.
			List<AIBehaviour> leftList = EquipAIBehaviourModel_BetweenNearAndFar (leftOrRightBehaviourData, i);
			intelligentProperty [i].leftBehaviourList = leftList;
			// The same list object goes into both arrays, so a change made to a behaviour through
			// one array is seen through the other.
			robotIntelligentProperty [i].leftBehaviourList =leftList;

			List<AIBehaviour> rightList = EquipAIBehaviourModel_BetweenNearAndFar (leftOrRightBehaviourData, i);
			intelligentProperty [i].rightBehaviourList = rightList;
			robotIntelligentProperty [i].rightBehaviourList = rightList;

			// Far and near lists use their own tables but the same row index i.
			List<AIBehaviour> farList = EquipAIBehaviourModel_Far (farBehaviourData, i);
			intelligentProperty [i].farBehaviourList = farList;
			robotIntelligentProperty [i].farBehaviourList = farList;


			List<AIBehaviour> nearList = EquipAIBehaviourModel_Near (nearBehaviourData, i);
			intelligentProperty [i].nearBehaviourList = nearList;
			robotIntelligentProperty [i].nearBehaviourList = nearList;


			// The beDfm lists are built the same way as the left and right lists: same table, same
			// row, new objects for each list.
			List<AIBehaviour> beDfmLeftList = EquipAIBehaviourModel_BetweenNearAndFar (leftOrRightBehaviourData, i);
			intelligentProperty [i].beDfmLeftBehaviourList = beDfmLeftList;
			robotIntelligentProperty [i].beDfmLeftBehaviourList = beDfmLeftList;

			List<AIBehaviour> beDfmRightList = EquipAIBehaviourModel_BetweenNearAndFar (leftOrRightBehaviourData, i);
			intelligentProperty [i].beDfmRightBehaviourList = beDfmRightList;
			robotIntelligentProperty [i].beDfmRightBehaviourList = beDfmRightList;

		}

	}

	private static List<AIBehaviour> EquipAIBehaviourModel_Near(float[,] args,int useArgRow)
	{
		return EquipAIBehaviour (nearBehaviourNames, args, useArgRow);

	}

	private static List<AIBehaviour> EquipAIBehaviourModel_Far(float[,] args,int useArgRow)
	{
		return EquipAIBehaviour (farBehaviourNames, args, useArgRow);

		
	}

	private static List<AIBehaviour> EquipAIBehaviourModel_BetweenNearAndFar(float[,] args,int useArgRow)
	{
		return EquipAIBehaviour (betweenNearAndFarBehaviourNames, args, useArgRow);
		
		
	}

	/// <summary>
	/// Precondition: args must have a row useArgRow and at least behaviourNames.Length columns.
	/// Otherwise the access args[useArgRow, i] throws IndexOutOfRangeException.
	/// </summary>
	private static List<AIBehaviour> EquipAIBehaviour(AIBehaviourType[] behaviourNames,float[,] args,int useArgRow)
	{

		List<AIBehaviour> aiBehaviourList = new List<AIBehaviour> (behaviourNames.Length);
		
		for (int i = 0; i < behaviourNames.Length; i++) {
			// Every behaviour gets 5 (50f/10f) as its third constructor argument, whatever the
			// row. Its chance at this point is the raw table value.
			aiBehaviourList.Add (new AIBehaviour (behaviourNames [i], args[useArgRow,i], 50f/10f));
		}
		
		// Replaces the raw chances with running totals. The list is therefore returned in
		// cumulative form.
		updateBehaviourListPropValue (ref aiBehaviourList);
		
		return aiBehaviourList;

	}

	/// <summary>
	/// Turns chances into running totals in place. For near row 0 (0, 0, 0.45, 0.45, 0.05, 0.05)
	/// the props become 0, 0, 0.45, 0.90, 0.95, 1. A zero chance repeats the previous total.
	/// </summary>
	private static void updateBehaviourListPropValue(ref List<AIBehaviour> behaviourList){
		int listLength = behaviourList.Count;
		float propValue = 0f;
		for (int i=0; i<listLength; i++) {
			propValue += behaviourList[i].prop;
			// Writing through the list indexer compiles only because AIBehaviour is a reference
			// type. This changes the shared AIBehaviour object itself.
			behaviourList[i].prop = propValue;
			// The last total is set to exactly 1 rather than left as a float sum. For example,
			// 0.30 + 0.30 + 0.10 + 0.10 + 0.10 + 0.10 can come out just below 1 in float
			// arithmetic. An empty list skips the loop and is left unchanged.
			if(i == listLength-1)
			{
				behaviourList[i].prop = 1;
			}
		}
	}
}
