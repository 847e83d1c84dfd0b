<?xml version="1.0" encoding="utf-8"?>
<!-- Writes the layout of Layouts.xml named by the parameter Name as an RDL 2016/01 report definition:
     one data set per DataSet (local data, its fields by name), a body holding the title text box and
     the layout's subreport, if any. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns="http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition"
                xmlns:rd="http://schemas.microsoft.com/SQLServer/reporting/reportdesigner">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:param name="Name"/>

  <xsl:template match="/">
    <xsl:apply-templates select="Layouts/Layout[@Name = $Name]"/>
  </xsl:template>

  <xsl:template match="Layout">
    <Report>
      <DataSources>
        <DataSource Name="Objects">
          <ConnectionProperties>
            <DataProvider>System.Data.DataSet</DataProvider>
            <ConnectString>/* Local Connection */</ConnectString>
          </ConnectionProperties>
        </DataSource>
      </DataSources>
      <DataSets>
        <xsl:apply-templates select="DataSet"/>
      </DataSets>
      <ReportSections>
        <ReportSection>
          <Body>
            <ReportItems>
              <Textbox Name="Title">
                <Paragraphs>
                  <Paragraph>
                    <TextRuns>
                      <TextRun>
                        <Value rd:LocID="{@LocID}"><xsl:value-of select="@Title"/></Value>
                      </TextRun>
                    </TextRuns>
                  </Paragraph>
                </Paragraphs>
                <Height>1cm</Height>
                <Width>18cm</Width>
              </Textbox>
              <xsl:if test="@Subreport">
                <Subreport Name="{@Subreport}">
                  <ReportName><xsl:value-of select="@Subreport"/></ReportName>
                  <Top>1cm</Top>
                  <Height>1cm</Height>
                  <Width>18cm</Width>
                </Subreport>
              </xsl:if>
            </ReportItems>
            <Height>2cm</Height>
          </Body>
          <Width>18cm</Width>
          <Page/>
        </ReportSection>
      </ReportSections>
    </Report>
  </xsl:template>

  <xsl:template match="DataSet">
    <DataSet Name="{@Name}">
      <Query>
        <DataSourceName>Objects</DataSourceName>
        <CommandText>/* Local Query */</CommandText>
      </Query>
      <Fields>
        <xsl:call-template name="Fields">
          <xsl:with-param name="names" select="concat(normalize-space(.), ' ')"/>
        </xsl:call-template>
      </Fields>
    </DataSet>
  </xsl:template>

  <!-- One field for each name of the space-separated list. -->
  <xsl:template name="Fields">
    <xsl:param name="names"/>
    <xsl:if test="$names != ''">
      <xsl:variable name="name" select="substring-before($names, ' ')"/>
      <Field Name="{$name}">
        <DataField><xsl:value-of select="$name"/></DataField>
      </Field>
      <xsl:call-template name="Fields">
        <xsl:with-param name="names" select="substring-after($names, ' ')"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
