/*
 * Declares an empty class in the application namespace, with no members.
 */
namespace ZALRONIX {
	class DataImport {
	}
}
