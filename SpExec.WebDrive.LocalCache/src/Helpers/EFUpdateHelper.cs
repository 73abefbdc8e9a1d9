using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.LocalCache.Helpers {
    /// <summary>
    /// Saves the changes tracked by a local cache context.
    /// </summary>
    public class EFUpdateHelper {
        public virtual int SaveChangesOfContext(Entities ctx) {
            return ctx.SaveChanges();
        }
    }
}
