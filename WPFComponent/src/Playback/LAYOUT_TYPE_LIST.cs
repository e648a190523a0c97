/*
 * Numbers the playback window layouts as an enum that is visible only inside its assembly.
 * layout_create at 0 is a special value, and the standard and extended layouts run from 1 to 14.
 */
namespace WPFComponent.Playback
{
	enum LAYOUT_TYPE_LIST
	{
		layout_create	= 0,  // 特殊值，非标准窗格类型
		layout_1X1		= 1,  // 标准窗格类型
		layout_2X2		= 2,  // 标准窗格类型
		layout_3X3		= 3,  // 标准窗格类型
		layout_1_5		= 4,  // 标准窗格类型
		layout_4X4		= 5,  // 标准窗格类型
		layout_1_12		= 6,
		layout_2_8		= 7,  // 标准窗格类型
		layout_3_4		= 8,
		layout_1_7		= 9,
		layout_5X5		= 10, // 标准窗格类型
		layout_4_9		= 11,
		layout_1_16		= 12,
		//ExTendMode  1  4
		layout_1_1_12	= 13,
		layout_1_9      = 14,

		//Wide Mode
		layout_w_1X1,
		layout_w_2X3,
		layout_w_3X4,
		layout_w_3X5,
		layout_w_4X6,
        layout_w_1_2,
        layout_w_1_3,
		layout_w_2_4,
		layout_w_1_8,
		layout_w_1_6,
		layout_w_4_8,
	    layout_w_3_12,
	    /// <summary>
	    /// Implicitly 27, ending the run that starts at layout_w_1X1 = 15, so 28 to 40 stay unused.
	    /// </summary>
	    layout_8X8,

		//Appearance
		layout_a_5X1	= 41,
		layout_a_4X1	= 42,
		layout_a_3X1	= 44,
		
		//CommonMode
		layout_2X1      = 51,
		layout_1_2      = 52,
		layout_1X2      = 53,
		layout_1X4      = 54
    };

}
