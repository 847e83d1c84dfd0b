using CALVILIO.Common;

namespace CALVILIO.POS.Bus.Common
{
    /// <summary>
    /// Interface que és heretada per a tots els DTO que encapsulen dades que s'han de poder ordenar individualment
    /// </summary>
    public interface ISortableDTO: IWithIdentity
    {
        /// <summary>
        /// Nom del tipus de la entitat a la que correspón la dada que encapsula el DTO
        /// </summary>
        string TypeName { get; set; }
    }
}
