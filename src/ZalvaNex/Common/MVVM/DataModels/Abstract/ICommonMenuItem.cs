/*
 * Empty marker shared by menu entries and separators.
 */
namespace Common.MVVM.DataModels.Abstract
{
	public interface ICommonMenuItem
	{
	}
}
