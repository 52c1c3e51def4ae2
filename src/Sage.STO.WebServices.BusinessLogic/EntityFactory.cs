/*
 * Picks a concrete Entity by name without regard to case. "account" yields a Company, any other
 * non-empty name returns null, and a null or empty name throws.
 */
using System;

namespace Sage.STO.WebServices.BusinessLogic {
    public class EntityFactory {
        public Entity Create(string userName, string password, string companyName, string name) {
            if (String.IsNullOrEmpty(name)) {
                throw new ArgumentNullException("name");
            }

            Entity retObj = null;

            switch (name.ToLower()) {
                case "account":
                    retObj = new Company(userName, password, companyName);
                    break;
            }

            return retObj;
        }
    }
}
