<?xml version="1.0" encoding="utf-8"?>
<!-- Cash-flow table of ExportToExcel.ExportCashFlow: turns <CashFlow><Row>... into the first worksheet of cashflow.xlsx. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main">
  <xsl:output method="xml" encoding="utf-8"/>
  <xsl:template match="/CashFlow">
    <worksheet>
      <sheetData>
        <row r="1">
          <c t="inlineStr"><is><t>客户</t></is></c>
          <c t="inlineStr"><is><t><xsl:value-of select="@Client"/></t></is></c>
        </row>
        <row r="2">
          <c t="inlineStr"><is><t>年龄</t></is></c>
          <c t="inlineStr"><is><t>年份</t></is></c>
          <c t="inlineStr"><is><t>现金流</t></is></c>
          <c t="inlineStr"><is><t>总资产</t></is></c>
          <c t="inlineStr"><is><t>净资产</t></is></c>
          <c t="inlineStr"><is><t>负债</t></is></c>
        </row>
        <xsl:for-each select="Row">
          <row r="{position() + 2}">
            <xsl:for-each select="Age|Year|Cash|TNA|NAV|Debt">
              <c><v><xsl:value-of select="."/></v></c>
            </xsl:for-each>
          </row>
        </xsl:for-each>
      </sheetData>
    </worksheet>
  </xsl:template>
</xsl:stylesheet>
