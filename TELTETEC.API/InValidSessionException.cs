/*
 * Exception derived from AccessViolationException that only forwards its message to the base
 * constructor.
 */
using System;

namespace TELTETEC.API {

    public class InValidSessionException : System.AccessViolationException {

        public InValidSessionException(string safeMessage) : base(safeMessage) {

        }

    }

}
