/*
 * Declares two public enums with implicit values, one for the antipassback mode and one for its
 * status.
 */
namespace JalviTix.Business.SDK.Data
{
    public enum AntipassbackMode
    {
        Soft,   //0
        Hard    //1
    }
    public enum AntiPassbackStatus
    {
        Disable, //0
        IN,      //1
        OUT      //2
    }
}
