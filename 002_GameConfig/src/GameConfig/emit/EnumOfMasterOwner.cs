/*
 * Declares MasterOwner, whose only value here is None, equal to zero.
 */
namespace GameConfig.emit
{

public enum MasterOwner
{
    None = 0,
}

}
