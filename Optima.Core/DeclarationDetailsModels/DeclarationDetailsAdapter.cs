/*
 * Gathers one declaration's server ids, header, taxpayer data, income fields and attachments, and
 * exposes them through IDeclarationDetails and IDeclarationAttachments. Three more properties
 * carry DeklElemMapping attributes, each with a numeric element id, a Polish label and a value
 * type. Every reference property starts non-null.
 */
using System;
using System.Collections.Generic;
using Optima.Core.DeclarationsService.DeclarationsDbServices;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.HeaderModel;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxpayerModels;
using Optima.Core.DeclarationsService.Models.InputDataApiModels.DeclarationDataModels.DeclarationsDetailsModels.TaxReturnsModels.Pit11TaxReturnModel;

namespace DeclarationDetailsModels;

internal sealed class DeclarationDetailsAdapter : IDeclarationDetails, IDeclarationAttachments
{
    public string FolderServerId { get; set; } = string.Empty;
    public string DeclarationServerId { get; set; } = string.Empty;
    public DeclarationDataHeader HeaderFields { get; set; } = new();
    public Taxpayer TaxpayerData { get; set; } = new();
    public TaxpayerIncome TaxpayerIncomeFields { get; set; } = new();
    /// <summary>
    /// Typed as object so entries of differing types share one list; it starts empty rather than
    /// null.
    /// </summary>
    public List<object> Attachments { get; set; } = [];

    /// <summary>
    /// The attribute's value type Integer matches this int property, as DateTime matches Od and Do,
    /// so keep the attribute and the property type in step when changing either.
    /// </summary>
    [DeklElemMapping(100107, "Cel złożenia deklaracji", DeklElemValueType.Integer)]
    public int CelZlozeniaDeklaracji { get; set; }

    [DeklElemMapping(100004, "Od", DeklElemValueType.DateTime)]
    public DateTime Od { get; set; }

    [DeklElemMapping(100005, "Do", DeklElemValueType.DateTime)]
    public DateTime Do { get; set; }
}
