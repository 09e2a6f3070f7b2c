/*
 * Application exception that can also carry a version string. Only the two-string constructor sets
 * NewVerion; the other constructors leave it null.
 */
using System;

using JalvaTor.Framework.exception;

namespace JalvaTor.Grain.util.exception {
    public class AppSyncNewVersion:AppException {
        public readonly string NewVerion;
        public AppSyncNewVersion(string message) : base(message) {
        }

        public AppSyncNewVersion(string message, Exception ex) : base(message, ex) {
        }

        public AppSyncNewVersion(Exception ex) : base(ex) {
        }

        public AppSyncNewVersion(string message, string newVerion) : base(message) {
            this.NewVerion = newVerion;
        }
    }
}
