/*
 * Keeps one shared, weighted pool of candidate block types and turns block type names into ordered
 * runs of rail pieces. setPossibleBlockList edits the pool for a level: it adds copies and, for
 * LEVEL2, removes some. initBlockTypeList empties the pool, and getPossibleBlockList draws one
 * entry from it at random. The normal order is clear, set one or more levels, then draw, because
 * the level branches stack onto whatever the pool already holds. getStageBlockList returns a
 * fixed, hand-written sequence of block types for each stage. getCombineBlockList parses names
 * such as U3L2 into up pieces followed by left or right pieces, and _getBlockFileName names each
 * piece from the currently selected map.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 여러 블럭 조함 매니져
/// </summary>
public class CombineBlockManager {
	/// <summary>
	/// The one shared instance, created on the first getInstance call and kept afterwards. Every
	/// caller that goes through getInstance works on the same block pool and the same stage file
	/// name, so a level set up in one place changes the draws made in another.
	/// </summary>
	private static CombineBlockManager _combineBlockManager = null;

	private int _randomBlockIndex;
	/// <summary>
	/// Backing field for stageFileName. It starts as an empty string and changes only through the
	/// property setter.
	/// </summary>
	private string _stageFileName = string.Empty;
	/// <summary>
	/// Pool that getPossibleBlockList draws from. Duplicates matter: each copy of a type is one
	/// more slot a draw can land on, so repeated names in setPossibleBlockList act as weights. The
	/// pool keeps its contents across level changes until initBlockTypeList clears it.
	/// </summary>
	private List<GameData.BLOCK_TYPE> _blockTypeList = new List<GameData.BLOCK_TYPE>();
	private List<GameData.BLOCK_TYPE> _blockRandomList = new List<GameData.BLOCK_TYPE>();

	/// <summary>
	/// Plain pass-through to the field with no checks. Whatever is assigned, including null, is
	/// returned unchanged.
	/// </summary>
	public string stageFileName {
		get {
			return _stageFileName;
		}
		set {
			_stageFileName = value;
		}
	}


	#region 생성자
	/// <summary>
	/// 인스턴스 가져오기
	/// </summary>
	/// <returns>The instance.</returns>
	public static CombineBlockManager getInstance()
	{
		// Lazy creation: the instance is built on the first request, so its block pool starts
		// empty at that point. Later calls return the same object without rebuilding anything.
		if( _combineBlockManager == null )
		{
			_combineBlockManager = new CombineBlockManager();
		}
		return _combineBlockManager;		
	}
	#endregion


	#region 블럭 타입 리스트 추가
	/// <summary>
	/// 블럭 타입 리스트 추가
	/// </summary>
	/// <param name="typeList">Type list.</param>
	private void _addBlockTypeList( params GameData.BLOCK_TYPE[] typeList )
	{
		// Appends in argument order with no duplicate check, so naming a type twice adds two
		// copies and doubles its weight. An empty argument list leaves the pool unchanged.
		for( int i = 0; i < typeList.Length; i++ )
		{
			this._blockTypeList.Add( typeList[i] );
		}
	}
	#endregion


	#region 블럭 타입 리스트 삭제
	/// <summary>
	/// The block type list.
	/// </summary>
	/// <param name="typeList">Type list.</param>
	private void _removeBlockTypeList( params GameData.BLOCK_TYPE[] typeList )
	{
		for( int i = 0; i < typeList.Length; i++ )
		{
			// List.Remove deletes only the first matching copy and does nothing when the type is
			// absent. Each argument therefore cancels at most one earlier add, and a type that was
			// added twice but named once here keeps one copy.
			this._blockTypeList.Remove( typeList[i] );
		}
	}
	#endregion


	#region 블럭 타입 리스트 초기화
	/// <summary>
	/// 블럭 타입 리스트 초기화
	/// </summary>
	public void initBlockTypeList()
	{
		// Empties the pool but leaves stageFileName alone. setPossibleBlockList only adds to and
		// removes from the existing pool, so this must run first whenever earlier levels should
		// not carry over. Until a level is applied afterwards, getPossibleBlockList has nothing to
		// draw.
		this._blockTypeList.Clear();
	}
	#endregion


	#region 블럭 레벨에 따른 블럭 설정
	/// <summary>
	/// 블럭 레벨에 따른 리스트 셋팅
	/// </summary>
	/// <param name="level">Level.</param>
	public void setPossibleBlockList( GameData.BLOCK_LEVEL level )
	{
		// Each branch edits the pool in place instead of replacing it, so the final pool depends
		// on every level applied since the last initBlockTypeList. A level other than LEVEL1 to
		// LEVEL4 matches no branch and leaves the pool as it was.
		if( level == GameData.BLOCK_LEVEL.LEVEL1 )
		{
			// LEVEL1 adds 102 entries, 51 ending in L and a mirrored 51 ending in R. For up counts
			// 2 and 3, side lengths 2 to 6 get two copies each and length 7 gets one. For up
			// counts 4 to 6, only lengths 2 and 3 get two copies. Every U7 type appears once. On a
			// freshly cleared pool, U2L2 holds 2 of 102 slots and U7L6 holds 1. No U1 type and no
			// side length of 1 is added here.
			this._addBlockTypeList(
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U2L5, GameData.BLOCK_TYPE.U2L5, GameData.BLOCK_TYPE.U2L6, GameData.BLOCK_TYPE.U2L6, GameData.BLOCK_TYPE.U2L7, 
				GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U3L4, GameData.BLOCK_TYPE.U3L4, GameData.BLOCK_TYPE.U3L5, GameData.BLOCK_TYPE.U3L5, GameData.BLOCK_TYPE.U3L6, GameData.BLOCK_TYPE.U3L6, GameData.BLOCK_TYPE.U3L7, 
				GameData.BLOCK_TYPE.U4L2, GameData.BLOCK_TYPE.U4L2, GameData.BLOCK_TYPE.U4L3, GameData.BLOCK_TYPE.U4L3, GameData.BLOCK_TYPE.U4L4, GameData.BLOCK_TYPE.U4L5, GameData.BLOCK_TYPE.U4L6, GameData.BLOCK_TYPE.U4L7, 
				GameData.BLOCK_TYPE.U5L2, GameData.BLOCK_TYPE.U5L2, GameData.BLOCK_TYPE.U5L3, GameData.BLOCK_TYPE.U5L3, GameData.BLOCK_TYPE.U5L4, GameData.BLOCK_TYPE.U5L5, GameData.BLOCK_TYPE.U5L6, GameData.BLOCK_TYPE.U5L7, 
				GameData.BLOCK_TYPE.U6L2, GameData.BLOCK_TYPE.U6L2, GameData.BLOCK_TYPE.U6L3, GameData.BLOCK_TYPE.U6L3, GameData.BLOCK_TYPE.U6L4, GameData.BLOCK_TYPE.U6L5, GameData.BLOCK_TYPE.U6L6, GameData.BLOCK_TYPE.U6L7, 
				GameData.BLOCK_TYPE.U7L2, GameData.BLOCK_TYPE.U7L3, GameData.BLOCK_TYPE.U7L4, GameData.BLOCK_TYPE.U7L5, GameData.BLOCK_TYPE.U7L6, 
				
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2R4, GameData.BLOCK_TYPE.U2R4, GameData.BLOCK_TYPE.U2R5, GameData.BLOCK_TYPE.U2R5, GameData.BLOCK_TYPE.U2R6, GameData.BLOCK_TYPE.U2R6, GameData.BLOCK_TYPE.U2R7, 
				GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U3R4, GameData.BLOCK_TYPE.U3R4, GameData.BLOCK_TYPE.U3R5, GameData.BLOCK_TYPE.U3R5, GameData.BLOCK_TYPE.U3R6, GameData.BLOCK_TYPE.U3R6, GameData.BLOCK_TYPE.U3R7, 
				GameData.BLOCK_TYPE.U4R2, GameData.BLOCK_TYPE.U4R2, GameData.BLOCK_TYPE.U4R3, GameData.BLOCK_TYPE.U4R3, GameData.BLOCK_TYPE.U4R4, GameData.BLOCK_TYPE.U4R5, GameData.BLOCK_TYPE.U4R6, GameData.BLOCK_TYPE.U4R7, 
				GameData.BLOCK_TYPE.U5R2, GameData.BLOCK_TYPE.U5R2, GameData.BLOCK_TYPE.U5R3, GameData.BLOCK_TYPE.U5R3, GameData.BLOCK_TYPE.U5R4, GameData.BLOCK_TYPE.U5R5, GameData.BLOCK_TYPE.U5R6, GameData.BLOCK_TYPE.U5R7, 
				GameData.BLOCK_TYPE.U6R2, GameData.BLOCK_TYPE.U6R2, GameData.BLOCK_TYPE.U6R3, GameData.BLOCK_TYPE.U6R3, GameData.BLOCK_TYPE.U6R4, GameData.BLOCK_TYPE.U6R5, GameData.BLOCK_TYPE.U6R6, GameData.BLOCK_TYPE.U6R7, 
				GameData.BLOCK_TYPE.U7R2, GameData.BLOCK_TYPE.U7R3, GameData.BLOCK_TYPE.U7R4, GameData.BLOCK_TYPE.U7R5, GameData.BLOCK_TYPE.U7R6
			);
		}
		else if( level == GameData.BLOCK_LEVEL.LEVEL2 )
		{
			// LEVEL2 first adds nine types per side, one copy each: side length 1 for up counts 2
			// to 6, plus lengths 2 and 3 for up counts 2 and 3. If LEVEL1 is already in the pool,
			// U2L2, for example, ends up with three copies.
			this._addBlockTypeList(
				 GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L3, 
				 GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U3L3, 
				 GameData.BLOCK_TYPE.U4L1, 
				 GameData.BLOCK_TYPE.U5L1, 
				 GameData.BLOCK_TYPE.U6L1, 

				 GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R3, 
				 GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U3R3,
				 GameData.BLOCK_TYPE.U4R1, 
				 GameData.BLOCK_TYPE.U5R1, 
				 GameData.BLOCK_TYPE.U6R1
			);


			// Each type named here appears exactly once in the LEVEL1 branch, so after LEVEL1 this
			// call removes it completely. That covers the length-7 runs for up counts 2 and 3,
			// lengths 4 to 7 for up counts 4 to 6, and every U7 type, 19 per side. Worked count
			// for LEVEL1 then LEVEL2 on a cleared pool: 102 minus 38 removed plus 18 added gives
			// 82 entries. On a pool that lacks these types, the removals find nothing and change
			// nothing.
			this._removeBlockTypeList( 
				GameData.BLOCK_TYPE.U2L7, GameData.BLOCK_TYPE.U3L7, 
				GameData.BLOCK_TYPE.U4L4, GameData.BLOCK_TYPE.U4L5, GameData.BLOCK_TYPE.U4L6, GameData.BLOCK_TYPE.U4L7, 
				GameData.BLOCK_TYPE.U5L4, GameData.BLOCK_TYPE.U5L5, GameData.BLOCK_TYPE.U5L6, GameData.BLOCK_TYPE.U5L7, 
				GameData.BLOCK_TYPE.U6L4, GameData.BLOCK_TYPE.U6L5, GameData.BLOCK_TYPE.U6L6, GameData.BLOCK_TYPE.U6L7, 
				GameData.BLOCK_TYPE.U7L2, GameData.BLOCK_TYPE.U7L3, GameData.BLOCK_TYPE.U7L4, GameData.BLOCK_TYPE.U7L5, GameData.BLOCK_TYPE.U7L6, 




				GameData.BLOCK_TYPE.U2R7, GameData.BLOCK_TYPE.U3R7, 
				GameData.BLOCK_TYPE.U4R4, GameData.BLOCK_TYPE.U4R5, GameData.BLOCK_TYPE.U4R6, GameData.BLOCK_TYPE.U4R7, 
				GameData.BLOCK_TYPE.U5R4, GameData.BLOCK_TYPE.U5R5, GameData.BLOCK_TYPE.U5R6, GameData.BLOCK_TYPE.U5R7, 
				GameData.BLOCK_TYPE.U6R4, GameData.BLOCK_TYPE.U6R5, GameData.BLOCK_TYPE.U6R6, GameData.BLOCK_TYPE.U6R7,
				GameData.BLOCK_TYPE.U7R2, GameData.BLOCK_TYPE.U7R3, GameData.BLOCK_TYPE.U7R4, GameData.BLOCK_TYPE.U7R5, GameData.BLOCK_TYPE.U7R6
			);
		}
		else if( level == GameData.BLOCK_LEVEL.LEVEL3 )
		{
			// LEVEL3 only adds: 76 entries, mirrored at 38 per side, and it is the first branch to
			// add U1 types. U1 with side lengths 1 to 6 gets three copies each. Up counts 2 and 3
			// get two copies at length 1 and four copies each at lengths 2 and 3. Nothing is
			// removed, so types left by earlier levels keep their copies alongside these.
			this._addBlockTypeList(
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, 
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, 
				GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U1L4, 
				GameData.BLOCK_TYPE.U1L5, GameData.BLOCK_TYPE.U1L5, GameData.BLOCK_TYPE.U1L5, 
				GameData.BLOCK_TYPE.U1L6, GameData.BLOCK_TYPE.U1L6, GameData.BLOCK_TYPE.U1L6, 

				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2,  GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2, 
				GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2L3, 
			
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3L1, 
				GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U3L2, 
				GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U3L3, 

				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, 
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R3, 
				GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R4, 
				GameData.BLOCK_TYPE.U1R5, GameData.BLOCK_TYPE.U1R5, GameData.BLOCK_TYPE.U1R5, 
				GameData.BLOCK_TYPE.U1R6, GameData.BLOCK_TYPE.U1R6, GameData.BLOCK_TYPE.U1R6, 

				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2,  GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2, 
				GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2R3, 
			
				GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3R1, 
				GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U3R2, 
				GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U3R3
			);
		}
		else if( level == GameData.BLOCK_LEVEL.LEVEL4 )
		{
			// LEVEL4 adds 102 entries, 51 per side, mirrored apart from its ordering. Short shapes
			// carry most of the weight: U1 with lengths 1 to 3, and up counts 2 and 3 with length
			// 1, get four copies each. Single copies of length-7 runs for U1, U4, U5 and U6,
			// together with the whole U7 run from 1 to 6, make long shapes rare but possible.
			// Nothing is removed.
			this._addBlockTypeList(
				 GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, 
				 GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, 
				 GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, 

				 GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, 
				 GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2, 
				 GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U2L5, 

				 GameData.BLOCK_TYPE.U1L7, 

				 GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3L1, 
				 GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U3L2, 
				 GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U3L4, GameData.BLOCK_TYPE.U3L5, 
				 
				 GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U4L1, 
				 GameData.BLOCK_TYPE.U4L2, GameData.BLOCK_TYPE.U4L3, 

				 GameData.BLOCK_TYPE.U4L7, 

				 GameData.BLOCK_TYPE.U5L1, GameData.BLOCK_TYPE.U5L1, 
				 GameData.BLOCK_TYPE.U5L2, GameData.BLOCK_TYPE.U5L3, 

				 GameData.BLOCK_TYPE.U5L7, 
			
				 GameData.BLOCK_TYPE.U6L1, GameData.BLOCK_TYPE.U6L7, 

				 GameData.BLOCK_TYPE.U7L1, GameData.BLOCK_TYPE.U7L2, GameData.BLOCK_TYPE.U7L3, GameData.BLOCK_TYPE.U7L4, GameData.BLOCK_TYPE.U7L5, GameData.BLOCK_TYPE.U7L6, 



				 GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, 
				 GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, 
				 GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R3, 
				 
				 GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, 
				 GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2, 
				 GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2R4, GameData.BLOCK_TYPE.U2R5, 
				 
				 GameData.BLOCK_TYPE.U1R7,
				 
				 GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3R1, 
				 GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U3R2, 
				 GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U3R4, GameData.BLOCK_TYPE.U3R5, 
				 
				 GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U4R1, 
				 GameData.BLOCK_TYPE.U4R2, GameData.BLOCK_TYPE.U4R3, 
				 
				 GameData.BLOCK_TYPE.U4R7, 
				 
				 GameData.BLOCK_TYPE.U5R1, GameData.BLOCK_TYPE.U5R1, 
				 GameData.BLOCK_TYPE.U5R2, GameData.BLOCK_TYPE.U5R3, 
				 
				 GameData.BLOCK_TYPE.U5R7, 
				 	
				 GameData.BLOCK_TYPE.U6R1, GameData.BLOCK_TYPE.U6R7, 
				
				 GameData.BLOCK_TYPE.U7R1, GameData.BLOCK_TYPE.U7R2, GameData.BLOCK_TYPE.U7R3, GameData.BLOCK_TYPE.U7R4, GameData.BLOCK_TYPE.U7R5, 
				 GameData.BLOCK_TYPE.U7R6
			);
		}
	}
	#endregion


	#region 스테이지 ID에 따른 블럭 정보
	/// <summary>
	/// 스테이지 ID에 따른 블럭 정보
	/// </summary>
	/// <returns>The stage block list.</returns>
	public List<GameData.BLOCK_TYPE> getStageBlockList( GameData.MODE_STAGE_ID stageID )
	{
		// Builds a new list on every call, so a caller can reorder or consume the result without
		// changing what the next call returns for the same stage. Entries follow the U, digit, L
		// or R, count naming that getCombineBlockList parses, and their order and repeats are
		// returned exactly as written.
		List<GameData.BLOCK_TYPE> tempList;
		
		// Stages 1 through 70 each start with a U5 type, so under getCombineBlockList's parsing
		// each of them opens with five up pieces followed by a side run. From stage 71 on, the
		// first entry varies.
		if( stageID == GameData.MODE_STAGE_ID.STAGE_1 )
		{
			// The shortest list, with two entries. Expanded with addUpCount 0, U5L5 gives 5 up
			// then 5 left pieces, and U5R5 gives 5 up then 5 right pieces, 20 pieces in all.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L5, GameData.BLOCK_TYPE.U5R5
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_2 )
		{
			// The same type three times. Each U5L1 expands to 5 up and 1 left, so this stage
			// yields 18 pieces at addUpCount 0.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{
				GameData.BLOCK_TYPE.U5L1,GameData.BLOCK_TYPE.U5L1,GameData.BLOCK_TYPE.U5L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_3 )
		{
			// Worked expansion at addUpCount 0: U5L4 is 9 pieces, U1L4 5, U4R1 5, U4R4 8 and U1R4
			// 5, for 32 pieces from five entries.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L4, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U4R1,
				GameData.BLOCK_TYPE.U4R4, GameData.BLOCK_TYPE.U1R4
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_4 )
		{
			// The opener U5R1 gives 6 pieces, then three U3R1 entries give 4 each, for 18 in all,
			// with every side run going right.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1, 
				GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_5 )
		{ 
			// Built as two mirrored halves of three entries each: U5L1, U1L5, U1L1 and then the
			// same shapes ending in R. That gives 28 pieces at addUpCount 0.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L1, GameData.BLOCK_TYPE.U1L5, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U5R1, GameData.BLOCK_TYPE.U1R5, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_6 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L3, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U4R3, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U4R4,  GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_7 )
		{
			// U5 types appear three times here, at positions 1, 3 and 6, not only as the opener.
			// At addUpCount 0 the list expands to 7 + 4 + 7 + 8 + 7 + 12 = 45 pieces.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{
				GameData.BLOCK_TYPE.U5R2, GameData.BLOCK_TYPE.U2R2, 
				GameData.BLOCK_TYPE.U5L2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U5L2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_8 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R3,
				GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U1L3,
				GameData.BLOCK_TYPE.U1L3
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_9 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{
				GameData.BLOCK_TYPE.U5R4, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U3L4, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U1R3,
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L3
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_10 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2L3,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U4L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_11 )
		{
			// A right group of four entries (U5R3, U1R3 twice, U1R1) is followed by a left group
			// of five that repeats U1L3 three times instead of twice.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U5L3, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, 
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_12 )
		{
			// After the U5R2 opener, every entry is U2L2 or U2R2, eleven in all. At addUpCount 0
			// that is 7 + 11 × 4 = 51 pieces.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_13 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_14 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2, 
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L4 
				,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R1, 
				GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_15 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_16 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R4,
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U3L4, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U2R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_17 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3, 
				GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2L3,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2, 
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_18 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3, 
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U2L1, 
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R3,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_19 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U1L3, 
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U4R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_20 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1, 
				GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2R3, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L5, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U1L1,  
				GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L1, 
				GameData.BLOCK_TYPE.U3R5 
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_21 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L2, 
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U5R2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U5L2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L1 
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_22 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1, 
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U5L1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L3
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_23 )
		{
			// Side lengths here mostly fall from 6 to 1 while the up count stays at 2. The twelve
			// U2 entries expand to 65 pieces, and with the 8 from U5R3 the stage totals 73 at
			// addUpCount 0.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3,
				GameData.BLOCK_TYPE.U2L6, GameData.BLOCK_TYPE.U2R6, GameData.BLOCK_TYPE.U2L6, 
				GameData.BLOCK_TYPE.U2R5, GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U2R4, 
				GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, 
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1 
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_24 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1, 
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2L1, 
				GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L3, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R3
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_25 )
		{
			// Closely matches stage 27: the two lists differ only at positions 5 and 11, which are
			// U1R3 and U1L3 here.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R4, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3L4,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_26 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3R4, GameData.BLOCK_TYPE.U1R3,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U2R1, 
				GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_27 )
		{
			// Differs from stage 25 only in the fifth entry, U1R2, and the eleventh, U1L2. A
			// change meant for both stages has to be made in both lists.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R4, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3L4,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_28 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_29 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R4,
				GameData.BLOCK_TYPE.U4L4, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U3R2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U1R4,
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U2L2,GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_30 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U4L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_31 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3L1,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U1R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_32 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L2, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_33 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L3,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_34 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1 
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_35 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R3,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_36 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2, 
				GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_37 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3, 
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L1,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_38 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L3,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R4, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R3,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1,GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_39 )
		{
			// Like stage 12 but longer: after the U5R2 opener come thirteen entries, all U2L2 or
			// U2R2, for 7 + 13 × 4 = 59 pieces at addUpCount 0.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U2R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_40 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U3L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R3
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_41 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U4L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U4R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_42 )
		{
			// Stage 63 repeats this list except for the second and third entries, which are U3L1
			// and U3R1 here.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_43 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L4,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3R1,
				GameData.BLOCK_TYPE.U4R3, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_44 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L3,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_45 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_46 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U2R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_47 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3,
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U1L3,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R3,
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L3
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_48 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R3,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_49 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1, 
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L2, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R1, 
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L2, 
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_50 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L4,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U4R4,
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U4L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_51 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_52 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L2, 
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_53 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U3L1, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L3, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2,GameData.BLOCK_TYPE.U1L2, 
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_54 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_55 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R1, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L3, 
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, 
				GameData.BLOCK_TYPE.U1L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_56 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R5,
				GameData.BLOCK_TYPE.U1R5, GameData.BLOCK_TYPE.U2R4, GameData.BLOCK_TYPE.U1R1, 
				GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U1L5, GameData.BLOCK_TYPE.U1L4, 
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L6, GameData.BLOCK_TYPE.U1L2, 
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L1, 
				GameData.BLOCK_TYPE.U2R4, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R2, 
				GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U2R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_57 )
		{
			// Alternates a one-up, one-side piece with a three-up, three-side piece, switching
			// from right to left after the sixth entry. There are 12 entries.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L3,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_58 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L2, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L2, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L3,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2, 
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_59 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2R2, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L2, 
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_60 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R3, 
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L3, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L3,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_61 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1, 
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L3, 
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, 
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R1, 
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U3R2,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_62 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5L2,
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, 
				GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L1, 
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R2, 
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_63 )
		{
			// Same as stage 42 apart from positions 2 and 3, which are U2L1 and U2R1 here instead
			// of the three-up types.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, 
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1, 
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_64 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2, 
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, 
				GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_65 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R3,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L4,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_66 )
		{
			// After the U5R1 opener, all nineteen entries are U2L1 or U2R1. At addUpCount 0 that
			// is 6 + 19 × 3 = 63 pieces.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_67 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U4L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U4L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_68 )
		{
			// A repeating pattern of four single-up, single-side entries broken by a four-up turn:
			// U4L1, then U4R1, then U4L1, with the side flipping at each turn. That is 20 entries
			// and 6 + 16 × 2 + 3 × 5 = 53 pieces.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U4L1,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_69 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U5L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_70 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U5R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1,
				GameData.BLOCK_TYPE.U1L2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_71 )
		{
			// The first stage whose list does not start with a U5 type. U5L1 appears instead at
			// position 12, between runs of U2L1.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U1R3, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L1, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U5L1, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2L1, 
				GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_72 )
		{
			tempList = new List<GameData.BLOCK_TYPE>()
			{
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2,
				GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2L2,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R2,
				GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, 
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2R1, 
				GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_73 )
		{
			// Every entry has a side count of 1. The up counts fall 7, 4, 3, 2, 1 at the start and
			// rise 2, 3, 4, 6 at the end, so U7L1 opens with 8 pieces and U6L1 closes with 7.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U7L1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U3L1,
				GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U6L1 
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_74 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, 
				GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U1R1,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L3
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_75 )
		{
			// Contains the largest single shape of the late stages: U6R6 expands to 6 up and 6
			// right, 12 pieces. U1L7 adds a 7-long left run after one up piece.
			tempList = new List<GameData.BLOCK_TYPE>()
			{ 
				GameData.BLOCK_TYPE.U5L1, GameData.BLOCK_TYPE.U6R1, GameData.BLOCK_TYPE.U6R6, GameData.BLOCK_TYPE.U1R5, GameData.BLOCK_TYPE.U1R5, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L5, 
				GameData.BLOCK_TYPE.U1L7, GameData.BLOCK_TYPE.U1L5, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U2R4
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_76 )
		{
			// Includes three U5 entries in the middle of the list (U5L6, U5L5, U5R1). The trailing
			// comma after the last entry is allowed in a C# collection initializer and adds
			// nothing.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U5L6,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U5L5, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U5R1, GameData.BLOCK_TYPE.U1R5, GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1,
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_77 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U4R4, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U1R1, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U1L5,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U5L1, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U3L3,
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U3R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_78 )
		{
			// Opens with the longest side runs in any stage list: U3L8 gives 3 up and 8 left, and
			// U2R8 gives 2 up and 8 right. The side count parse reads every character after the
			// letter, so these parse as 8.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U3L8, GameData.BLOCK_TYPE.U2R8, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R6, GameData.BLOCK_TYPE.U2L6, 
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U2R4, GameData.BLOCK_TYPE.U1R1, 
				GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2L4, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2, 
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_79 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U4R2, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, 
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L3,
				GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1,
				GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L3
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_80 )
		{
			// The first ten entries all end in L and the last ten all end in R. Every side count
			// is 1 except U1R3.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, 
				GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L1,
				GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R3,
				GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1,GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_81 )
		{
			// Dominated by four-up shapes: after the U5L4 opener come six U4 entries with side
			// length 4, then U4L2 and U1L2. That totals 66 pieces at addUpCount 0.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U5L4, 
				 GameData.BLOCK_TYPE.U4L4, GameData.BLOCK_TYPE.U4R4, GameData.BLOCK_TYPE.U4R4, GameData.BLOCK_TYPE.U4R4,
				 GameData.BLOCK_TYPE.U4R4, GameData.BLOCK_TYPE.U4L4, GameData.BLOCK_TYPE.U4L2, GameData.BLOCK_TYPE.U1L2 
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_82 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U3R1,
				 GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U1R1,
				 GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U4R1,
				 GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U3L4, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_83 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U3R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R5,
				 GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L1,
				 GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2L3,
				 GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U4L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_84 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U4L2, GameData.BLOCK_TYPE.U3R4, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U3L3,
				 GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R3,
				 GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U2L5, GameData.BLOCK_TYPE.U1L1,
				 GameData.BLOCK_TYPE.U1L5, GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_85 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U5L1, GameData.BLOCK_TYPE.U2R3, GameData.BLOCK_TYPE.U3L5, GameData.BLOCK_TYPE.U4R6, GameData.BLOCK_TYPE.U5L3,
				 GameData.BLOCK_TYPE.U1L5, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U3R4, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3L2,
				 GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_86 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U3L5, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L5, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R5,
				 GameData.BLOCK_TYPE.U1R5, GameData.BLOCK_TYPE.U1R4, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1,
				 GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U3L3, GameData.BLOCK_TYPE.U1L6, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L5,
				 GameData.BLOCK_TYPE.U1L4,GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2,
				 GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_87 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U4R2, GameData.BLOCK_TYPE.U4R2, GameData.BLOCK_TYPE.U4R2,
				 GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L3, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R3,
				 GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U1L3,
				 GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U1L4, GameData.BLOCK_TYPE.U2R1, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_88 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U1R1,
				 GameData.BLOCK_TYPE.U3R1, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U3L4,
				 GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U1R1,
				 GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U1R1, GameData.BLOCK_TYPE.U3L1,
				 GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_89 )
		{
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U3R3, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U3L1, GameData.BLOCK_TYPE.U1L4,
				 GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U3R4, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U4R1,
				 GameData.BLOCK_TYPE.U4R1, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U5L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U1L1,
				 GameData.BLOCK_TYPE.U2L1, GameData.BLOCK_TYPE.U4L1, GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U2L1
			};
		}
		else if( stageID == GameData.MODE_STAGE_ID.STAGE_90 )
		{
			// The longest list in this method, with 25 entries, built almost entirely from U2L2,
			// U2R2 and U1 types. None of its entries is a U5 type.
			tempList = new List<GameData.BLOCK_TYPE>() 
			{ 
				 GameData.BLOCK_TYPE.U3L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2,
				 GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2, GameData.BLOCK_TYPE.U2R2,
				 GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L2,
				 GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R2, GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L3, GameData.BLOCK_TYPE.U2R2,
				 GameData.BLOCK_TYPE.U2L2, GameData.BLOCK_TYPE.U1L1, GameData.BLOCK_TYPE.U2R2, GameData.BLOCK_TYPE.U1R3, GameData.BLOCK_TYPE.U2L1
			};
		}
		else
		{
			// Any stage ID without a branch gets an empty list rather than null, so callers can
			// loop over the result without a null check. An unknown stage then looks the same as a
			// stage with no blocks.
			tempList = new List<GameData.BLOCK_TYPE>();
		}
		return tempList;
	}
	#endregion


	#region 가능한 블럭 리스트 조회
	/// <summary>
	/// 가능한 블럭 리스트 조회
	/// </summary>
	/// <returns>The possible block list.</returns>
	public GameData.BLOCK_TYPE getPossibleBlockList( GameData.BLOCK_WAY blockWay, GameData.BLOCK_TYPE? beforeBlock )
	{
		// Unity's integer Random.Range excludes its upper bound, so the index runs from 0 to Count
		// - 1 and each slot is equally likely. A type's chance is its copy count over the pool
		// size, for example 2/102 for U2L2 after LEVEL1 alone. A draw does not remove anything, so
		// the same type can come up again. With an empty pool, Random.Range(0, 0) returns 0 and
		// the indexer throws ArgumentOutOfRangeException, so a level must be set first.
		return this._blockTypeList[ Random.Range( 0, this._blockTypeList.Count ) ];
	}
	#endregion


	#region 블럭 이름
	/// <summary>
	/// 블럭 이름 가져오기
	/// </summary>
	/// <returns>The block file name.</returns>
	/// <param name="railWay">Rail way.</param>
	/// <param name="beforeWay">Before way.</param>
	private string _getBlockFileName( GameData.RAIL_WAY railWay, GameData.BLOCK_WAY? beforeWay = null )
	{
		string blockFilename;

		beforeWay = null;

		// Every name starts with rail_ followed by the ToString of selectedMap on the shared
		// GameData instance. The map is read at call time, so pieces built after a map change get
		// the new prefix.
		blockFilename = "rail_" + GameData.getInstance().selectedMap.ToString();

		// With no previous way, the suffix is just the direction: _l here, and _r and _u in the
		// branches below. A railWay other than LEFT, RIGHT or UP matches no branch, and the name
		// is only rail_ plus the map.
		if( railWay == GameData.RAIL_WAY.LEFT )
		{
			if( beforeWay != null && beforeWay == GameData.BLOCK_WAY.UP )
			{
				blockFilename += "_ul";
			}
			else 
			{
				blockFilename += "_l";
			}
		}
		else if( railWay == GameData.RAIL_WAY.RIGHT )
		{
			if( beforeWay != null && beforeWay == GameData.BLOCK_WAY.UP )
			{
				blockFilename += "_ur";
			}
			else 
			{
				blockFilename += "_r";
			}
		}
		else if( railWay == GameData.RAIL_WAY.UP )
		{
			if( beforeWay != null && beforeWay == GameData.BLOCK_WAY.LEFT )
			{
				blockFilename += "_lu";
			}
			else if( beforeWay != null && beforeWay == GameData.BLOCK_WAY.RIGHT )
			{
				blockFilename += "_ru";
			}
			else 
			{
				blockFilename += "_u";
			}
		}

		return blockFilename;
	}
	#endregion


	#region 조합된 블럭 리스트 가져오기
	/// <summary>
	/// 조합된 블럭 리스트 가져오기
	/// </summary>
	/// <returns>The combine block list.</returns>
	/// <param name="type">Type.</param>
	public List<GameData.CombineBlockInfo> getCombineBlockList( GameData.BLOCK_TYPE type, float nowPosX, float nowPosY, int addUpCount = 0 )
	{
		// Expands one block type into an ordered run of pieces: all up pieces first, then either
		// left pieces or right pieces, never both. Worked example: U3L2 with addUpCount 1 gives 3
		// + 1 = 4 UP entries followed by 2 LEFT entries, six in all. Each entry carries its way
		// and a file name from _getBlockFileName built with no previous way.
		List<GameData.CombineBlockInfo> tempList = new List<GameData.CombineBlockInfo>();

		// The parse depends on the enum name having the form U, one digit for the up count, L or
		// R, then the side count, as every type named in this class does.
		string blockType = type.ToString();
		int upBlockCount = 0;
		int leftBlockCount = 0;
		int rightBlockCount = 0;

		// Only the single character after U is read, so the up count is one digit; U5R2 gives 5.
		// addUpCount is added on top. If a negative addUpCount brings the total to zero or below,
		// the up loop never runs and no up pieces are added.
		int index = System.Convert.ToInt32( blockType.Substring( 1, 1 ) ) + addUpCount;

		// L is checked before R, and the names used here contain only one of the two. A name with
		// neither letter leaves both side counts at 0, and the result is only up pieces.
		if( blockType.IndexOf( 'L' ) != -1 )
		{
			// upBlockCount holds the letter's position here, which is 2 for every name of this
			// form, not a count. It only marks where the side number starts.
			upBlockCount = blockType.IndexOf( 'L' );
			// Takes every character after the letter, so multi-digit side counts also parse: U3L8
			// gives 8. A remainder that is not a number makes Convert.ToInt32 throw
			// FormatException.
			leftBlockCount = System.Convert.ToInt32( blockType.Substring( upBlockCount + 1, blockType.Length - (upBlockCount + 1) ) );
		}
		else if( blockType.IndexOf( 'R' ) != -1 )
		{
			upBlockCount = blockType.IndexOf( 'R' ); 
			// Same parse for the right side. leftBlockCount stays 0 on this path, which sends the
			// branch below to the right-hand loop.
			rightBlockCount = System.Convert.ToInt32( blockType.Substring( upBlockCount + 1, blockType.Length - (upBlockCount + 1) ) );
		}

		// All up pieces come first and share one file name, since each call passes UP with no
		// previous way. The selected map is read again on every iteration.
		for( int i = 0; i < index; i++ )
		{
			tempList.Add( 
				new GameData.CombineBlockInfo( GameData.BLOCK_WAY.UP, _getBlockFileName( GameData.RAIL_WAY.UP, null ), false, 0, 0 )
			);
		}

		// A positive left count takes this branch. Otherwise the else runs the right loop, which
		// adds nothing for an L type whose side count parsed as 0, because rightBlockCount is
		// still 0 there.
		if( leftBlockCount > 0 ) 
		{ 
			for( int i = 0; i < leftBlockCount; i++ )
			{
				tempList.Add( 
					new GameData.CombineBlockInfo( GameData.BLOCK_WAY.LEFT, _getBlockFileName( GameData.RAIL_WAY.LEFT, null ), false, 0, 0 )
				);
			}
		} 

		else
		{ 
			for( int i = 0; i < rightBlockCount; i++ )
			{
				tempList.Add( 
					new GameData.CombineBlockInfo( GameData.BLOCK_WAY.RIGHT, _getBlockFileName( GameData.RAIL_WAY.RIGHT, null ), false, 0, 0 )
				);
			}
		}


		// The list is new on every call. It is empty only when the up total is zero or below and
		// the side count for the matched letter is zero.
		return tempList;
	}
	#endregion
}
