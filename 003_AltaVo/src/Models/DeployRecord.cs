/*
 * Records one deployment: a new GUID string id and the local time are set at construction, Status
 * starts as "Deploying...", and the other fields hold the channel, IIS and database details.
 */
using System;
using System.Collections.Generic;

namespace AltaVo.Models;

public class DeployRecord
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string ProjectName { get; set; } = string.Empty;
    public DateTime DeployTime { get; set; } = DateTime.Now;
    public string Status { get; set; } = "Deploying...";
    public List<string> ChannelsAdded { get; set; } = new List<string>();

    public string PhysicalPath { get; set; } = string.Empty;
    public string IisType { get; set; } = string.Empty;
    public string IisParentSite { get; set; } = string.Empty;
    public string IisAliasOrPort { get; set; } = string.Empty;
    public string DbName { get; set; } = string.Empty;
    public string Deployer { get; set; } = string.Empty;
}
