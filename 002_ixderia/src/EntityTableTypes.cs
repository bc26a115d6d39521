using Autodesk.AutoCAD.DatabaseServices;

namespace ixderia
{
    /// <summary>
    /// Two integer table-type codes, 0 and 1.
    /// </summary>
    class EntityTableTypes
    {
        public const int TBL_ENTITY = 0;
        public const int TBL_ENTITY_SUB = 1;
        
        public EntityTableTypes()
        {
            
        }
    }
}
