using System;

namespace Melrinex.Security.VEM
{
    /// <summary>
    /// Carries a user token between layers. The repository treats a token as usable only while
    /// IsActive is set and DueDate is later than the time it checks.
    /// </summary>
    public class UserTokenVem
    {
        /// <summary>
        /// Identificador del token
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        ///  Identificador del usuario al que pertenece el token.
        /// </summary>
        public long UserId { get; set; }
        /// <summary>
        /// Fecha hasta la que es valido el token.
        /// </summary>
        public DateTime DueDate { get; set; }
        /// <summary>
        /// String que representa el Token
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Si el token no se encuentra disponible no es valido
        /// </summary>
        public bool IsActive { get; set; }
        /// <summary>
        /// Fecha de la creación del Token para el usuario.
        /// </summary>
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Fecha de la ultima actualización de un usuario.
        /// </summary>
        public DateTime UpdateDate { get; set; }
        /// <summary>
        /// Nombre de la persona que creo el token
        /// </summary>
        public string CreatorName { get; set; }
        /// <summary>
        /// Nombre da la persona que realizo la última actualización. Generalmente el mismo que el anterior.
        /// </summary>
        public string UpdaterName { get; set; }
    }
}
