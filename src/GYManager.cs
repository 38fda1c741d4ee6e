/*
 * Static helpers that map a company name string to a CompanyName value and load bundled text
 * resources by company and file name.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GYManager {
    /// <summary>
    /// Checks run in order and the first contained fragment wins. Matching is case-sensitive, and
    /// no match returns CompanyName.None. A null name throws at the first Contains.
    /// </summary>
    public static CompanyName GetName(string companyName) {
        if (companyName.Contains("melvolix")) {
            return CompanyName.cchl;
        }
        if (companyName.Contains("fenlanex")) {
            return CompanyName.ccsk;
        }
        if (companyName.Contains("calrivio"))
        {
            return CompanyName.hs;
        }
        if (companyName.Contains("solrorex"))
        {
            return CompanyName.jfh;
        }
        if (companyName.Contains("zensano"))
        {
            return CompanyName.lyt;
        }
        if (companyName.Contains("lorvano"))
        {
            return CompanyName.sns;
        }
        if (companyName.Contains("dortebex"))
        {
            return CompanyName.szlh;
        }
        if (companyName.Contains("milelor"))
        {
            return CompanyName.yly;
        }
        if (companyName.Contains("meltavel"))
        {
            return CompanyName.zjld;
        }
        if (companyName.Contains("mirobex"))
        {
            return CompanyName.zyhl;
        }
        if (companyName.Contains("telralia"))
        {
            return CompanyName.zytd;
        }
        return CompanyName.None;
    }

    public static string LoadInfo(string companyName, string fileName) {
        // Resources.Load returns null when no TextAsset exists at raw/company/file, and reading
        // text then throws.
        var path = "raw/" + companyName + "/" + fileName;
        var textAsset = Resources.Load<TextAsset>(path);
        return textAsset.text;
    }
}
