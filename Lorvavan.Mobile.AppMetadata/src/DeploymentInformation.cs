/*
 * Exposes fixed build metadata (branch, build time and commit) as static read-only properties that
 * return hard-coded literals on every read.
 */
using System;

namespace Lorvavan.Mobile.AppMetadata
{
    public static class DeploymentInformation
    {
        // ReSharper disable once UnusedMember.Global
        public static string BranchName
        {
            get { return "master"; }
        }

        public static DateTime BuildTimestamp
        {
            // Parses the literal again on each read with the current culture's rules; the string
            // carries no offset, so the result has DateTimeKind.Unspecified.
            get { return DateTime.Parse("2021-11-16 16:32:07"); }
        }

        // ReSharper disable once UnusedMember.Global
        public static string CommitHash
        {
            get { return "a997c43aa3cbbcdb2a282db1030afdca911311e2"; }
        }
    }
}
