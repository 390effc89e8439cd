/*
 * A layout as seen by events: only its numeric ID.
 */
namespace Common.Core.Interfaces
{
	public interface ILayout
	{
		uint ID { get; }
	}
}
