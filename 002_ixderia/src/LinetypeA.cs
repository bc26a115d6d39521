/*
 * Pairs a name string with an AutoCAD database ObjectId as one mutable value type.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace ixderia
{
    public struct LinetypeA
    {
        /// <summary>
        /// Neither argument is checked, so a null name is stored as given.
        /// </summary>
        public LinetypeA(string name, ObjectId id)
        {
            this.Name = name;
            this.ObjectId = id;
        }
        public string Name { get; set; }
        public ObjectId ObjectId { get; set; }
    }
}
