/*
 * Numbers the menu items from 1 up to SPB_MI_EAGLE_PTZSWITCH at 28, each one above the previous,
 * so the default value 0 matches no item.
 */
namespace WPFComponent.Playback
{
    public enum SPB_MENU_ITEM
    {
        SPB_MI_ENTER_DIGTAL_ZOOM = 1,
        SPB_MI_EXIT_DIGTAL_ZOOM,
        SPB_MI_TO_TVWALL,
        SPB_MI_SOUND,
        SPB_MI_BACKWARD_PLAY,
        SPB_MI_FORWARD_PLAY,
        SPB_MI_SNAPSHOT_ONE,
        SPB_MI_SNAPSHOT_CONTINUOUS,
        SPB_MI_SAVE_CLIP,
        SPB_MI_FAIL_REPORT,
        SPB_MI_CLOSE,
        SPB_MI_DEVICE_INFO,
        SPB_MI_ENTER_FISHEYE,
        SPB_MI_EXPAND_CORNER,
        SPB_MI_PAUSE,
        SPB_MI_STOP,
        SPB_MI_PREV_FRAME,
        SPB_MI_NEXT_FRAME,
        SPB_MI_DECREASE_SPEED,
        SPB_MI_INCREASE_SPEED,
        SPB_MI_RESUME_1XSPEED,
        SPB_MI_INSERT_LABLE,
        /// <summary>
        /// SPB_MI_DY_ONE is 23, and the five DY items run consecutively to 27.
        /// </summary>
        SPB_MI_DY_ONE,
        SPB_MI_DY_TWO,
        SPB_MI_DY_THREE,
        SPB_MI_DY_FOUR,
        SPB_MI_DY_FIVE,
        SPB_MI_EAGLE_PTZSWITCH
    }
}
